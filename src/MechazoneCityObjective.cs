/*
 * Runs a repeating 20-second countdown that self-schedules once per second with Invoke. Each time
 * the timer reaches zero, it picks a new random boost and empowers three randomly chosen units
 * from the combined enemy and player lists. The static boost is rerolled on enable and at each
 * zero, and set back to 1 on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MechazoneCityObjective : MonoBehaviour {

	int time;
	/// <summary>
	/// Static multiplier in the range 1.005 to 1.03; the label shows it as a percentage.
	/// </summary>
	public static float boost;
	public Text timeLabel;
	public Text percentageLabel;
	public int count;
	public GameObject lightningEffect;

	void OnEnable()
	{
		count = 0;
		time = 20;
		// Calls Time at once, so the first label reads 0:19 because time is decremented before
		// display.
		Invoke("Time", 0f);
		boost = Random.Range (1.005f, 1.03f);
	}

	void OnDisable()
	{
		CancelInvoke();
		boost = 1f;
	}

	public void Time()
	{
		// Example: boost 1.0125 gives (0.0125 × 100) = "1.25%".
		percentageLabel.text = ((boost - 1f) * 100f).ToString ("0.00") + "%";

		time--;

		// Splits the seconds into m:ss, padding seconds under 10 with a leading zero.
		int minutes = time / 60;
		int seconds = time - (60 * minutes);
		string timeString = minutes + ":";
		if(seconds < 10)
		{
			timeString += "0";
		}
		timeString += seconds;

		timeLabel.text = timeString;

		if(time == 0)
		{
			time = 20;

			boost = Random.Range (1.005f, 1.03f);
			int totalEngage = UnitEngine.instance.EnemyUnits.Count + UnitEngine.instance.PlayerUnits.Count;
			// Three independent draws, so the same unit can be chosen more than once.
			for(int i = 0 ; i < 3; i++)
			{
				// The int overload of Random.Range excludes its upper bound, so indices run 0 to
				// totalEngage-1.
				int index = Random.Range (0, totalEngage);
				try{
					// Indices below the enemy count pick enemies; the rest are shifted down to
					// index PlayerUnits.
					if(index < UnitEngine.instance.EnemyUnits.Count)
					{
						// Enemy example: 400 hit points become 250 + 500 = 750, and damage 20
						// becomes 14 + 25 = 39.
						UnitEngine.instance.EnemyUnits[index].currentHitPoints = 250 + (int)(UnitEngine.instance.EnemyUnits[index].currentHitPoints * 1.25f);
						UnitEngine.instance.EnemyUnits[index].damage = 14 + (int)(UnitEngine.instance.EnemyUnits[index].damage * 1.25f);
						UnitEngine.instance.EnemyUnits[index].animation.gameObject.transform.localScale *= 1.33f;

						// Scale grows by 1.33 per pick but is clamped to 13; once clamped, speed
						// and range stop increasing.
						if(UnitEngine.instance.EnemyUnits[index].animation.gameObject.transform.localScale.x > 13f)
							UnitEngine.instance.EnemyUnits[index].animation.gameObject.transform.localScale = Vector3.one * 13f;
						else
						{
							UnitEngine.instance.EnemyUnits[index].speed += 0.23f;
							UnitEngine.instance.EnemyUnits[index].range += 0.2f;
						}

						GameObject go = GameObject.Instantiate (lightningEffect);
						go.transform.SetParent (UnitEngine.instance.EnemyUnits[index].gameObject.transform);
						go.transform.localScale = Vector3.one * 2.5f;
						// The effect is parented to the unit and placed at local z -100.
						go.transform.localPosition = new Vector3(0,0,-100);


					}
					else
					{
						// Player picks use smaller flat bonuses: 200 hit points and 10 damage.
						index -= UnitEngine.instance.EnemyUnits.Count;
						UnitEngine.instance.PlayerUnits[index].currentHitPoints = 200 + (int)(UnitEngine.instance.PlayerUnits[index].currentHitPoints * 1.25f);
						UnitEngine.instance.PlayerUnits[index].damage = 10 + (int)(UnitEngine.instance.PlayerUnits[index].damage * 1.25f);
						UnitEngine.instance.PlayerUnits[index].animation.gameObject.transform.localScale *= 1.33f;

						if(UnitEngine.instance.PlayerUnits[index].animation.gameObject.transform.localScale.x > 13f)
							UnitEngine.instance.PlayerUnits[index].animation.gameObject.transform.localScale = Vector3.one * 13f;
						else
						{
							UnitEngine.instance.PlayerUnits[index].speed += 0.23f;
							UnitEngine.instance.PlayerUnits[index].range += 0.2f;
						}

						GameObject go = GameObject.Instantiate (lightningEffect);
						go.transform.SetParent (UnitEngine.instance.PlayerUnits[index].gameObject.transform);
						go.transform.localScale = Vector3.one * 2.5f;
						go.transform.localPosition = new Vector3(0,0,-100);
					}


						
				}catch{
				}
			}

		}
		// Reschedules itself every second; only CancelInvoke in OnDisable stops the loop.
		Invoke("Time", 1f);
	}
}
