/*
 * Every third frame, destroys player units within one unit of this object; non-projectile ones
 * first cost a life via DealDamage, which reads and rewrites the life label.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageEnemy : MonoBehaviour {
	public Text enemyLifeLabel;
	public GameObject heart;

	public static DamageEnemy instance;


	void Awake () {
		instance=this;
	}
	// Update is called once per frame
	void Update () {
		if (UnitEngine.instance == null)
			return;
		if (Time.frameCount % 3 != 0)
			return;

		for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++) {
			if (UnitEngine.instance.PlayerUnits[i] == null)
				continue;
			Vector3 unitPosition = UnitEngine.instance.PlayerUnits [i].transform.position; 
			if (Vector3.Distance(unitPosition, transform.position) <= 1) {
				if (UnitEngine.instance.PlayerUnits[i].projectile == false) {
					DealDamage ();
				}
				GameObject.Destroy(UnitEngine.instance.PlayerUnits[i].gameObject);
				UnitEngine.instance.PlayerUnits.RemoveAt(i);
				// RemoveAt shifts the next unit into index i, so stepping back keeps it from being
				// skipped.
				i--;
			}
		}
	}

	public void DealDamage () {
		
		int leftLife = int.Parse (enemyLifeLabel.text);
		enemyLifeLabel.text=(leftLife-1)+"";
		// leftLife holds the value before decrementing, so 1 means life just reached 0.
		if (leftLife == 1) {
			Victory.Show();
		}
		ComputerPlayer.gold += 4;
		heart.SetActive(false);	
		heart.SetActive(true);
	}
}
