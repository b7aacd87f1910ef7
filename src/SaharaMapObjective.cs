/*
 * Deals heat damage every second while enabled to each non-projectile unit on both sides, scaled
 * from a random temperature of 80 to 150 shown on the label. Damage reschedules itself through
 * Invoke, and OnDisable cancels that loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaharaMapObjective : MonoBehaviour {
	int temperature;
	public Text label;

	void OnEnable() {
		temperature = (int)(Random.value * 70) + 80;
		label.text = temperature + " *F";
		Invoke("Damage", 1);
	}

	void OnDisable() {
		CancelInvoke();
	}

	public void Damage() {
		if (Random.value > 0.95) {
			ChangeTemp();
		}
		// For example, 80 gives 80/9-7 = 1 damage per tick and 150 gives 9; each tick first has
		// about a 5% chance to shift the temperature.
		int dmg = (temperature / 9) - 7;
		for(int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++) {
			if (UnitEngine.instance.EnemyUnits[i].projectile) { continue; }
			UnitEngine.instance.EnemyUnits[i].currentHitPoints -= dmg;
		}
		for(int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++) {
			if (UnitEngine.instance.PlayerUnits[i].projectile) { continue; }
			UnitEngine.instance.PlayerUnits[i].currentHitPoints -= dmg;
		}			
		Invoke("Damage", 1);
	}

	void ChangeTemp() {
		int change = ((int)(Random.value * 16) - 8) * 2;
		temperature += change;
		if (temperature > 158) { temperature = 144; }
		if (temperature < 82) { temperature = 105; }
		label.text = temperature + " *F";
	}
}
