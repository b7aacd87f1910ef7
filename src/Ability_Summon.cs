/*
 * Spawns CreatureToSpawn at the creature every cooldown seconds, starting 1 s after Start, until
 * OnDestroy cancels. Start fixes the side by looking for a PlayerBase among the parents. Summon
 * registers the new unit in that side's UnitEngine list, mirrors enemy spawns, counts
 * non-projectile spawns in GameEngine and assigns a draw order.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_Summon : MonoBehaviour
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
		base.InvokeRepeating("Summon", 1f, this.cooldown);
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	public void Summon()
	{
		GameObject spawn = UnityEngine.Object.Instantiate<GameObject>(this.CreatureToSpawn, base.transform);
		// Reparenting keeps the spawn's world position but moves it out from under the summoner,
		// so destroying the summoner does not destroy it.
		spawn.transform.SetParent(base.transform.parent);
		if (this.playerAbility)
		{
			Creature spawnedCreature = spawn.GetComponent<Creature>();
			UnitEngine.instance.PlayerUnits.Add(spawnedCreature);
			if (!spawnedCreature.projectile)
			{
				GameEngine.player_CreaturesSummoned++;
			}
		}
		else
		{
			spawn.transform.localScale = new Vector3(-1f, 1f, 1f);
			Creature spawnedCreature = spawn.GetComponent<Creature>();
			UnitEngine.instance.EnemyUnits.Add(spawnedCreature);
			if (!spawnedCreature.projectile)
			{
				GameEngine.enemy_CreaturesSummoned++;
			}
		}
		// The order is siblingIndex * 1000 plus the incremented shared counter. Example: index 2
		// and counter 41 becoming 42 give 2042.
		int siblingIndex = base.transform.parent.parent.GetSiblingIndex();
		SpawnCreature.layerOrder++;
		if (spawn.GetComponentInChildren<MeshRenderer>() != null)
		{
			spawn.GetComponentInChildren<MeshRenderer>().sortingOrder = siblingIndex * 1000 + SpawnCreature.layerOrder;
		}
		spawn.GetComponent<Creature>().sortingOrder = siblingIndex * 1000 + SpawnCreature.layerOrder;
	}

	public GameObject CreatureToSpawn;

	public float cooldown;

	private Creature creature;

	private bool playerAbility;
}
