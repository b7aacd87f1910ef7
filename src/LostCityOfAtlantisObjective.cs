/*
 * Shows a random value between -0.67 and 0.67 and rerolls it every 20 seconds. Time reschedules
 * itself each second with Invoke, and the static current drops to 0 on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostCityOfAtlantisObjective : MonoBehaviour {

	private int time;
	public static float current;
	public Text label;
	public int count;

	void OnEnable() {
		count = 0;
		time = 20;
		Invoke ("Time", 0f);
		current = Random.Range (-0.67f, 0.67f);
	}

	void OnDisable() {
		CancelInvoke ();
		current = 0f;
	}

	public void Time () {
		label.text = current.ToString ("0.00");
		time--;
		int minutes = time / 60;
		int seconds = time - (minutes * 60);
		string timeString = minutes + ":";
		if (seconds < 10) {
			timeString += "0";
		}
		timeString += seconds.ToString();
		if (time == 0) {
			time = 20;
			current = Random.Range (-0.67f, 0.67f);
		}
		Invoke ("Time", 1f);
	}
}
