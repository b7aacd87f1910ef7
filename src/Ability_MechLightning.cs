/*
 * Uses the creature as a one-shot booster for a nearby ally. Start takes the side from whether a
 * PlayerBase is among the parents and calls Zap immediately and then every 0.25 s until OnDestroy
 * cancels it. Each call walks the creature's own side's list in order. The first non-projectile
 * ally other than itself within 4 units gets hit points, speed, damage, armor, range and a larger
 * model. The creature then sets its own hit points to 0 and stops the scan. With no ally near, Zap
 * changes nothing and tries again 0.25 s later.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_MechLightning : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
		if (base.GetComponentInParent<PlayerBase>() == null)
		{
			this.playerAbility = false;
		}
		else
		{
			this.playerAbility = true;
		}
		base.InvokeRepeating("Zap", 0f, 0.25f);
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	public void Zap()
	{
		if (this.playerAbility)
		{
			// The list also holds this creature, which is passed over so an ally gets the zap.
			for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
			{
				if (!UnitEngine.instance.PlayerUnits[i].projectile && UnitEngine.instance.PlayerUnits[i] != this.creature)
				{
					if (!(UnitEngine.instance.PlayerUnits[i] == null))
					{
						// The 4-unit radius is inclusive and ignores lanes.
						if (Vector3.Distance(UnitEngine.instance.PlayerUnits[i].transform.position, base.transform.position) <= 4f)
						{
							// Each zap adds 62 hit points (also credited to the side's healing
							// total), 0.02 speed, 9 damage and 0.02 range, and multiplies armor by
							// 1.008.
							UnitEngine.instance.PlayerUnits[i].currentHitPoints += 62;
							GameEngine.player_HealingDone += 62f;
							UnitEngine.instance.PlayerUnits[i].speed += 0.02f;
							UnitEngine.instance.PlayerUnits[i].damage += 9;
							UnitEngine.instance.PlayerUnits[i].armor *= 1.008f;
							// Growth of 0.18 per zap is allowed only while x scale is under 14, so
							// it can end just above 14, e.g. 13.9 becomes 14.08.
							if (UnitEngine.instance.PlayerUnits[i].animation.gameObject.transform.localScale.x < 14f)
							{
								UnitEngine.instance.PlayerUnits[i].animation.gameObject.transform.localScale += Vector3.one * 0.18f;
							}
							UnitEngine.instance.PlayerUnits[i].range += 0.02f;
							// The clamp follows the multiply, so armor of 0.845 becomes 0.85176
							// and then 0.85.
							if (UnitEngine.instance.PlayerUnits[i].armor > 0.85)
							{
								UnitEngine.instance.PlayerUnits[i].armor = 0.85f;
							}
							GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.lightning);
							effect.transform.SetParent(UnitEngine.instance.PlayerUnits[i].transform);
							effect.transform.localScale = Vector3.one * 0.1f;
							effect.transform.localPosition = new Vector3(0f, 10f, -100f);
							UnityEngine.Object.Destroy(effect, 1.5f);
							// Zeroing its own hit points is how the creature spends itself; return
							// ends the scan after the first ally.
							this.creature.currentHitPoints = 0;
							return;
						}
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < UnitEngine.instance.EnemyUnits.Count; j++)
			{
				if (!UnitEngine.instance.EnemyUnits[j].projectile && UnitEngine.instance.EnemyUnits[j] != this.creature)
				{
					if (!(UnitEngine.instance.EnemyUnits[j] == null))
					{
						if (Vector3.Distance(UnitEngine.instance.EnemyUnits[j].transform.position, base.transform.position) <= 4f)
						{
							UnitEngine.instance.EnemyUnits[j].currentHitPoints += 62;
							GameEngine.enemy_HealingDone += 62f;
							UnitEngine.instance.EnemyUnits[j].damage += 9;
							UnitEngine.instance.EnemyUnits[j].speed += 0.02f;
							UnitEngine.instance.EnemyUnits[j].armor *= 1.008f;
							if (UnitEngine.instance.EnemyUnits[j].animation.gameObject.transform.localScale.x < 14f)
							{
								UnitEngine.instance.EnemyUnits[j].animation.gameObject.transform.localScale += Vector3.one * 0.18f;
							}
							UnitEngine.instance.EnemyUnits[j].range += 0.02f;
							if (UnitEngine.instance.EnemyUnits[j].armor > 0.85)
							{
								UnitEngine.instance.EnemyUnits[j].armor = 0.85f;
							}
							GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.lightning);
							effect.transform.SetParent(UnitEngine.instance.EnemyUnits[j].transform);
							effect.transform.localScale = Vector3.one * 0.1f;
							effect.transform.localPosition = new Vector3(0f, 10f, -100f);
							UnityEngine.Object.Destroy(effect, 1.5f);
							this.creature.currentHitPoints = 0;
							return;
						}
					}
				}
			}
		}
	}

	private Creature creature;

	private bool playerAbility;

	/// <summary>
	/// Prefab shown on the boosted ally at 0.1 scale for 1.5 s.
	/// </summary>
	public GameObject lightning;
}
