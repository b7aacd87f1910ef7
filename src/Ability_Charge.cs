/*
 * Moves a creature forward in short bursts while the nearest living opponent in its lane is just
 * beyond its attack reach. Start picks the side from the sign of the x scale. Update runs only on
 * odd frames and scans the opposing list held by UnitEngine. When the gap is in the window, it
 * nudges the creature toward that opponent and marks it ready to attack. Nothing else gates the
 * burst, so it repeats on later odd frames until the gap falls to the creature's reach plus 0.5.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_Charge : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
		// Enemy spawns are mirrored with an x scale of -1 (see Ability_Summon), so a negative x
		// scale marks the enemy side.
		if (base.transform.localScale.x < 0f)
		{
			this.playerAbility = false;
		}
		else
		{
			this.playerAbility = true;
		}
	}

	private void Update()
	{
		// Even frames return at once, so the scan runs on frames 1, 3, 5 and so on.
		if (Time.frameCount % 2 == 0)
		{
			return;
		}
		if (this.playerAbility)
		{
			// Start value is int.MaxValue, so with no opponent in the lane the range test
			// below fails and nothing happens.
			float nearestDistance = int.MaxValue;
			for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
			{
				if (!UnitEngine.instance.EnemyUnits[i].projectile)
				{
					if (UnitEngine.instance.EnemyUnits[i].currentHitPoints > 0)
					{
						if (UnitEngine.instance.EnemyUnits[i].lane == this.creature.lane)
						{
							float distance = Vector3.Distance(UnitEngine.instance.EnemyUnits[i].transform.position, base.transform.position);
							if (distance < nearestDistance)
							{
								nearestDistance = distance;
							}
						}
					}
				}
			}
			// The window is open at both ends. Example: range 3 and creature.range 1.5 give a
			// window of (2.0, 4.5), so gaps of 2.0 or 4.5 do nothing.
			if (nearestDistance < this.range + this.creature.range && nearestDistance > this.creature.range + 0.5f)
			{
				GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.anim);
				effect.transform.SetParent(base.gameObject.transform);
				effect.transform.localScale = Vector3.one * 0.2f;
				effect.transform.localPosition = new Vector3(0f, 10f, -100f);
				UnityEngine.Object.Destroy(effect, 1.5f);
				// Player units advance along +x. With creature.range 1.5 each burst is 0.5, so a
				// gap of 4.0 along x becomes 3.5, then 3.0, and so on.
				base.transform.position += Vector3.right * this.creature.range / 3f;
				this.creature.readyToAttack= true;
			}
		}
		else
		{
			float nearestDistance = int.MaxValue;
			for (int j = 0; j < UnitEngine.instance.PlayerUnits.Count; j++)
			{
				if (!UnitEngine.instance.PlayerUnits[j].projectile)
				{
					if (UnitEngine.instance.PlayerUnits[j].currentHitPoints > 0)
					{
						if (UnitEngine.instance.PlayerUnits[j].lane == this.creature.lane)
						{
							float distance = Vector3.Distance(UnitEngine.instance.PlayerUnits[j].transform.position, base.transform.position);
							if (distance < nearestDistance)
							{
								nearestDistance = distance;
							}
						}
					}
				}
			}
			if (nearestDistance < this.range + this.creature.range && nearestDistance > this.creature.range + 0.5f)
			{
				GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.anim);
				effect.transform.SetParent(base.gameObject.transform);
				effect.transform.localScale = Vector3.one * 0.2f;
				effect.transform.localPosition = new Vector3(0f, 10f, -100f);
				UnityEngine.Object.Destroy(effect, 1.5f);
				// Enemy units advance along -x by the same third of their reach.
				base.transform.position -= Vector3.right * this.creature.range / 3f;
				this.creature.readyToAttack= true;
			}
		}
	}

	/// <summary>
	/// Effect prefab shown for 1.5 s on each burst, parented to the creature.
	/// </summary>
	public GameObject anim;

	/// <summary>
	/// Extra distance beyond creature.range within which a charge can start.
	/// </summary>
	public float range;

	private Creature creature;

	[HideInInspector]
	public bool playerAbility;
}
