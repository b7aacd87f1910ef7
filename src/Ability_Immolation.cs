/*
 * Deals periodic flat damage to opponents within 2 units of the creature. Start takes the side
 * from the x-scale sign and schedules Immolate, which stops when OnDestroy cancels it. Each call
 * plays the shared immolation prefab from UnitEngine, subtracts damageAmount from every living,
 * non-projectile opposing unit in range and credits the side's damage total in GameEngine.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_Immolation : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
		if (this.creature.transform.localScale.x < 0f)
		{
			this.playerAbility = false;
		}
		else
		{
			this.playerAbility = true;
		}
		// Both values are drawn once here. Example: a first tick at 7.3 s and an interval of 10.1
		// s put later ticks at 17.4 s, 27.5 s and so on for this creature.
		base.InvokeRepeating("Immolate", Random.Range(5f, 12f), Random.Range(9.75f, 10.5f));
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	public void Immolate()
	{
		if (UnitEngine.instance == null)
		{
			return;
		}
		// A non-player creature burns player units and credits the enemy total; the else branch is
		// the mirror case.
		if (!this.playerAbility)
		{
			GameObject effect = UnityEngine.Object.Instantiate<GameObject>(UnitEngine.instance.immolation);
			effect.transform.SetParent(base.gameObject.transform);
			effect.transform.localScale = Vector3.one * 2.5f;
			effect.transform.localPosition = new Vector3(0f, 0f, -100f);
			UnityEngine.Object.Destroy(effect, 1.5f);
			for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
			{
				if (!(UnitEngine.instance.PlayerUnits[i] == null))
				{
					if (!UnitEngine.instance.PlayerUnits[i].projectile)
					{
						if (UnitEngine.instance.PlayerUnits[i].currentHitPoints > 0)
						{
							if (Vector3.Distance(UnitEngine.instance.PlayerUnits[i].transform.position, base.transform.position) < 2f)
							{
								if (!(UnitEngine.instance.PlayerUnits[i] == null))
								{
									// Armor is not applied, and hit points can go below zero, e.g.
									// 50 - 120 = -70.
									UnitEngine.instance.PlayerUnits[i].currentHitPoints -= this.damageAmount;
									GameEngine.enemy_DamageDealt += this.damageAmount;
								}
							}
						}
					}
				}
			}
		}
		else
		{
			GameObject effect = UnityEngine.Object.Instantiate<GameObject>(UnitEngine.instance.immolation);
			effect.transform.SetParent(base.gameObject.transform);
			effect.transform.localScale = Vector3.one * 2.5f;
			effect.transform.localPosition = new Vector3(0f, 0f, -100f);
			UnityEngine.Object.Destroy(effect, 1.5f);
			for (int j = 0; j < UnitEngine.instance.EnemyUnits.Count; j++)
			{
				if (!(UnitEngine.instance.EnemyUnits[j] == null))
				{
					if (!UnitEngine.instance.EnemyUnits[j].projectile)
					{
						if (UnitEngine.instance.EnemyUnits[j].currentHitPoints > 0)
						{
							if (Vector3.Distance(UnitEngine.instance.EnemyUnits[j].transform.position, base.transform.position) < 2f)
							{
								if (!(UnitEngine.instance.EnemyUnits[j] == null))
								{
									UnitEngine.instance.EnemyUnits[j].currentHitPoints -= this.damageAmount;
									GameEngine.player_DamageDealt += this.damageAmount;
								}
							}
						}
					}
				}
			}
		}
	}

	private Creature creature;

	public bool triggered;

	private bool playerAbility;

	/// <summary>
	/// Flat damage per unit per tick, set in the inspector.
	/// </summary>
	public int damageAmount;
}
