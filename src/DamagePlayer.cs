/*
 * Every third frame, destroys enemy units within one unit of this object; non-projectile ones cost
 * a player life, which adds 3 player gold and shows Defeat when life reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamagePlayer : MonoBehaviour {
	public Text playerLifeLabel;
	public GameObject heart;

	public static DamagePlayer instance;


	void Awake () {
		instance=this;
	}
	// Update is called once per frame
	void Update () {
		if(UnitEngine.instance==null) return;
		if(Time.frameCount%3 !=0) return;
		
		for(int i=0; i< UnitEngine.instance.EnemyUnits.Count; i++){
			if(UnitEngine.instance.EnemyUnits[i]==null) continue;
			Vector3 unitPosition=UnitEngine.instance.EnemyUnits[i].transform.position;
			if( Vector3.Distance(unitPosition, transform.position)<=1){
				if(UnitEngine.instance.EnemyUnits[i].projectile==false){
					DealDamage();
				}
				GameObject.Destroy(UnitEngine.instance.EnemyUnits[i].gameObject);
				UnitEngine.instance.EnemyUnits.Remove(UnitEngine.instance.EnemyUnits[i]);
				// The removal shifts later units down one slot, so i steps back to avoid skipping
				// one.
				i--;
			}
		}
	}

	public void Concede () {
		Defeat.Show (1f);
	}

	public void DealDamage () {

		int leftLife = int.Parse (playerLifeLabel.text);
		playerLifeLabel.text = (leftLife - 1) + "";
		if (leftLife == 1) {
			Defeat.Show (3.25f);
		}
		GameEngine.playerGold += 3;
		// Switching the heart off then on disables and re-enables it, so its OnDisable and
		// OnEnable handlers run again.
		heart.SetActive (false);	
		heart.SetActive (true);
	}
}
