/*
 * Teleports the creature next to an opponent on a fixed cooldown. Start schedules UseAbility 1 s
 * after Start and then every Cooldown seconds, and takes the side from the x-scale sign. Each call
 * scans the opposing list in UnitEngine in order and picks the first living, non-projectile unit
 * within teleportRange times the creature's range, which need not be the nearest. The creature
 * jumps to that unit's position, steps back by its own range toward its own side and is marked
 * ready to attack. It then draws in front by raising the shared SpawnCreature.layerOrder counter.
 * One effect plays on the creature and one is placed at its start point.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_StormStrike : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
		// Cooldown is read once here, so later changes do not reschedule the ability.
		base.InvokeRepeating("UseAbility", 1f, this.Cooldown);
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

	public void UseAbility()
	{
		if (UnitEngine.instance == null)
		{
			return;
		}
		// Objects whose name contains Ogre2 get attack cooldown 1.85, animation time scale 1.05
		// and speed 2.2 on every call, replacing whatever those fields held.
		if (this.creature.gameObject.name.Contains("Ogre2"))
		{
			this.creature.attackCooldown = 1.85f;
			this.creature.animation.AnimationState.TimeScale = 1.05f;
			this.creature.speed = 2.2f;
		}
		if (this.playerAbility)
		{
			for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
			{
				if (!UnitEngine.instance.EnemyUnits[i].projectile)
				{
					if (UnitEngine.instance.EnemyUnits[i].currentHitPoints > 0)
					{
						Vector3 targetPosition = UnitEngine.instance.EnemyUnits[i].transform.position;
						Vector3 startPosition = base.transform.position;
						// Example: teleportRange 2.5 and range 1.2 reach opponents closer than 3.0
						// units, in any lane.
						if (Vector3.Distance(targetPosition, startPosition) < this.teleportRange * this.creature.range)
						{
							GameObject arrivalEffect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
							arrivalEffect.transform.SetParent(base.gameObject.transform);
							arrivalEffect.transform.localScale = Vector3.one * 0.2f;
							arrivalEffect.transform.localPosition = new Vector3(0f, 10f, -100f);
							UnityEngine.Object.Destroy(arrivalEffect, 1.5f);
							base.transform.position = targetPosition;
							// Player units back off along -x. A target at x 10 with range 1.2
							// leaves the creature at x 8.8, one reach away along x.
							base.transform.position -= Vector3.right * this.creature.range;
							this.creature.readyToAttack = true;
							GameObject departureEffect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
							departureEffect.transform.SetParent(base.gameObject.transform);
							departureEffect.transform.localScale = Vector3.one * 0.14f;
							// The departure effect's world z is -3 here and 3 in the enemy branch.
							departureEffect.transform.position = new Vector3(startPosition.x, startPosition.y, -3f);
							UnityEngine.Object.Destroy(departureEffect, 1.5f);
							SpawnCreature.layerOrder++;
							// The shared counter is incremented before it is added, so each
							// teleport draws above earlier ones. Example: target order 2000 and
							// counter 41 becoming 42 give 2042.
							int sortingOrder = UnitEngine.instance.EnemyUnits[i].sortingOrder + SpawnCreature.layerOrder;
							if (base.gameObject.GetComponentInChildren<MeshRenderer>() != null)
							{
								base.gameObject.GetComponentInChildren<MeshRenderer>().sortingOrder = sortingOrder;
							}
							// The loop stops at the first unit in range.
							break;
						}
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < UnitEngine.instance.PlayerUnits.Count; j++)
			{
				if (!UnitEngine.instance.PlayerUnits[j].projectile)
				{
					if (UnitEngine.instance.PlayerUnits[j].currentHitPoints > 0)
					{
						Vector3 targetPosition = UnitEngine.instance.PlayerUnits[j].transform.position;
						Vector3 startPosition = base.transform.position;
						if (Vector3.Distance(targetPosition, startPosition) < this.teleportRange * this.creature.range)
						{
							GameObject arrivalEffect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
							arrivalEffect.transform.SetParent(base.gameObject.transform);
							arrivalEffect.transform.localScale = Vector3.one * 0.2f;
							arrivalEffect.transform.localPosition = new Vector3(0f, 10f, -100f);
							UnityEngine.Object.Destroy(arrivalEffect, 1.5f);
							base.transform.position = targetPosition;
							// Enemy units land one reach to the +x side of their target.
							base.transform.position += Vector3.right * this.creature.range;
							this.creature.readyToAttack = true;
							GameObject departureEffect = UnityEngine.Object.Instantiate<GameObject>(this.lightningAnim);
							departureEffect.transform.SetParent(base.gameObject.transform);
							departureEffect.transform.localScale = Vector3.one * 0.14f;
							departureEffect.transform.position = new Vector3(startPosition.x, startPosition.y, 3f);
							UnityEngine.Object.Destroy(departureEffect, 1.5f);
							SpawnCreature.layerOrder++;
							int sortingOrder = UnitEngine.instance.PlayerUnits[j].sortingOrder + SpawnCreature.layerOrder;
							if (base.gameObject.GetComponentInChildren<MeshRenderer>() != null)
							{
								base.gameObject.GetComponentInChildren<MeshRenderer>().sortingOrder = sortingOrder;
							}
							break;
						}
					}
				}
			}
		}
	}

	private Creature creature;

	public float Cooldown;

	public GameObject lightningAnim;

	[HideInInspector]
	public bool playerAbility;

	/// <summary>
	/// Multiplier on creature.range that sets the teleport reach.
	/// </summary>
	public float teleportRange = 2.5f;
}
