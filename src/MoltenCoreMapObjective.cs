/*
 * Counts down to eruptions that set every non-projectile unit on both sides to -10000 hit points,
 * then show a red flash that Update fades. Time reschedules itself each second with Invoke, and
 * each eruption draws a longer next interval.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoltenCoreMapObjective : MonoBehaviour {

	int time;
	public Image flash;
	public Text label;

	public int eruptionCount;
	
	void OnEnable()
	{
		eruptionCount = 0;

		// First eruption after about 65 to 165 seconds, since Random.value can return 1.
		time = (int)(Random.value * 100) + 65;
		Invoke("Time", 0f);
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
	
	void Update()
	{
		// Fades the flash by 0.01 alpha per frame after an eruption; once it reaches 0 it stops.
		if(flash.color.a <= 0)
		return;

		flash.color = new Color (flash.color.r, flash.color.g, flash.color.b, flash.color.a - 0.01f);
	}

	public void Time()
	{
		time--;
		
		int minutes = time / 60;
		int seconds = time - (60 * minutes);
		string timeString = minutes + ":";
		if(seconds < 10)
		{
			timeString += "0";
		}
		timeString += seconds;
		
		label.text = timeString;

		if(time == 0)
		{
			// Next wait is 60 to 270 seconds plus 45 per earlier eruption; the first reset adds 0
			// and the second adds 45.
			time = (int)(Random.value * 210) + 60;
			time += 45 * eruptionCount;

			eruptionCount++;

			int totalPlayers = UnitEngine.instance.PlayerUnits.Count;
			int totalEnemies = UnitEngine.instance.EnemyUnits.Count;

			for(int i = 0 ; i < UnitEngine.instance.EnemyUnits.Count; i++)
			{
				if(UnitEngine.instance.EnemyUnits[i].projectile)
					continue;

				UnitEngine.instance.EnemyUnits[i].currentHitPoints = -10000;
			}

			for(int i = 0 ; i < UnitEngine.instance.PlayerUnits.Count; i++)
			{
				if(UnitEngine.instance.PlayerUnits[i].projectile)
					continue;

				UnitEngine.instance.PlayerUnits[i].currentHitPoints = -10000;
			}

			// Subtracts from each kill tally the number of units that left the opposing list since
			// the snapshot; if the lists did not change, this subtracts zero.
			GameEngine.player_CreaturesKilled -= totalEnemies - UnitEngine.instance.EnemyUnits.Count;
			GameEngine.enemy_CreaturesKilled -= totalPlayers - UnitEngine.instance.PlayerUnits.Count;

			// An alpha of 0.65 fades at 0.01 per frame, so the flash lasts about 65 frames.
			flash.color = new Color (flash.color.r, flash.color.g, flash.color.b, 0.65f);
		}

		Invoke("Time", 1f);
	}
}
