/*
 * Sets off an area blast once the creature's hit points reach 0. Start takes the side from the
 * x-scale sign. Update polls hit points every frame and uses triggered so Damage fires only once.
 * Damage plays the effect and removes damage scaled by (1 - armor) from every living,
 * non-projectile opponent within 4.25 units.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_SuicideBomber : MonoBehaviour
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
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	private void Update()
	{
		if (this.creature.currentHitPoints <= 0 && !this.triggered)
		{
			this.Damage();
			// triggered is set even when Damage returned early for a missing UnitEngine, so the
			// blast is never retried.
			this.triggered = true;
		}
	}

	public void Damage()
	{
		if (UnitEngine.instance == null)
		{
			return;
		}
		if (this.playerAbility)
		{
			GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
			effect.transform.SetParent(base.gameObject.transform);
			effect.transform.localScale = Vector3.one * 0.3f;
			effect.transform.localPosition = new Vector3(0f, 10f, -100f);
			UnityEngine.Object.Destroy(effect, 1.5f);
			for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
			{
				if (!(UnitEngine.instance.EnemyUnits[i] == null))
				{
					if (!UnitEngine.instance.EnemyUnits[i].projectile)
					{
						if (UnitEngine.instance.EnemyUnits[i].currentHitPoints > 0)
						{
							// The radius is 4.25 units in 3D and ignores lanes.
							if (Vector3.Distance(UnitEngine.instance.EnemyUnits[i].transform.position, base.transform.position) < 4.25f)
							{
								// The product is truncated toward zero by the int cast. Example:
								// damage 300 against armor 0.25 removes 225.
								UnitEngine.instance.EnemyUnits[i].currentHitPoints -= (int)(this.damage * (1f - UnitEngine.instance.EnemyUnits[i].armor));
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
			effect.transform.localScale = Vector3.one * 0.3f;
			effect.transform.localPosition = new Vector3(0f, 10f, -100f);
			UnityEngine.Object.Destroy(effect, 1.5f);
			for (int j = 0; j < UnitEngine.instance.PlayerUnits.Count; j++)
			{
				if (!(UnitEngine.instance.PlayerUnits[j] == null))
				{
					if (!UnitEngine.instance.PlayerUnits[j].projectile)
					{
						if (UnitEngine.instance.PlayerUnits[j].currentHitPoints > 0)
						{
							if (Vector3.Distance(UnitEngine.instance.PlayerUnits[j].transform.position, base.transform.position) < 4.25f)
							{
								UnitEngine.instance.PlayerUnits[j].currentHitPoints -= (int)(this.damage * (1f - UnitEngine.instance.PlayerUnits[j].armor));
							}
						}
					}
				}
			}
		}
	}

	private Creature creature;

	public GameObject lightningAnim;

	public bool triggered;

	private bool playerAbility;

	/// <summary>
	/// Blast damage before the target's armor is applied.
	/// </summary>
	public int damage;
}
