/*
 * Heals living, non-projectile allies within 3 units of the creature every 8 seconds, starting 1
 * second after Start. Start resolves the side and schedules Heal with InvokeRepeating. OnDestroy
 * cancels that schedule along with the creature. Each pass plays the effect once, adds healAmount
 * to each ally in range and adds the same amount to that side's healing total in GameEngine.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_HealingAura : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
		if (base.transform.localScale.x < 0f)
		{
			this.playerAbility = false;
		}
		else
		{
			this.playerAbility = true;
		}
		// This check runs after the scale test and overwrites its result, so the side depends only
		// on whether a PlayerBase sits among the parents.
		if (base.GetComponentInParent<PlayerBase>() != null)
		{
			this.playerAbility = true;
		}
		else
		{
			this.playerAbility = false;
		}
		base.InvokeRepeating("Heal", 1f, 8f);
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	public void Heal()
	{
		// With no UnitEngine instance, the tick does nothing, not even the effect.
		if (UnitEngine.instance == null)
		{
			return;
		}
		if (this.playerAbility)
		{
			GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
			effect.transform.SetParent(base.gameObject.transform);
			effect.transform.localScale = Vector3.one;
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
							// The radius is a fixed 3 world units in 3D. Lanes are not checked, so
							// allies in any lane within that distance are healed.
							if (Vector3.Distance(UnitEngine.instance.PlayerUnits[i].transform.position, base.transform.position) < 3f)
							{
								if (!(UnitEngine.instance.PlayerUnits[i] == null))
								{
									// With the default 240, an ally at 500 hit points goes to 740
									// on each tick it stays in range. No maximum is applied here.
									UnitEngine.instance.PlayerUnits[i].currentHitPoints += this.healAmount;
									GameEngine.player_HealingDone += this.healAmount;
								}
							}
						}
					}
				}
			}
		}
		else
		{
			GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
			effect.transform.SetParent(base.gameObject.transform);
			effect.transform.localScale = Vector3.one;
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
							if (Vector3.Distance(UnitEngine.instance.EnemyUnits[j].transform.position, base.transform.position) < 3f)
							{
								if (!(UnitEngine.instance.EnemyUnits[j] == null))
								{
									UnitEngine.instance.EnemyUnits[j].currentHitPoints += this.healAmount;
									GameEngine.enemy_HealingDone += this.healAmount;
								}
							}
						}
					}
				}
			}
		}
	}

	private Creature creature;

	public GameObject lightningAnim;

	/// <summary>
	/// Hit points added to each ally in range per tick.
	/// </summary>
	public int healAmount = 240;

	public bool triggered;

	private bool playerAbility;
}
