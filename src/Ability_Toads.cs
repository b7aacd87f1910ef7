/*
 * Releases three copies of CreatureToSpawn when the creature's hit points reach 0. Start fixes the
 * side through PlayerBase. Update polls hit points every frame, and triggered keeps the release to
 * one burst. SpawnToads registers each spawn in its side's UnitEngine list, mirrors enemy spawns,
 * counts non-projectile spawns and sets draw order as Ability_Summon does.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_Toads : MonoBehaviour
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
	}

	private void Update()
	{
		if (this.creature.currentHitPoints <= 0 && !this.triggered)
		{
			GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.anim);
			effect.transform.SetParent(base.gameObject.transform);
			effect.transform.localScale = Vector3.one * 0.3f;
			effect.transform.localPosition = new Vector3(0f, 10f, -100f);
			// This effect stays 3.5 s, longer than the 1.5 s used elsewhere.
			UnityEngine.Object.Destroy(effect, 3.5f);
			// The three spawns share one position and get consecutive draw orders, e.g. 2042, 2043
			// and 2044.
			this.SpawnToads();
			this.SpawnToads();
			this.SpawnToads();
			this.triggered = true;
		}
	}

	public void SpawnToads()
	{
		GameObject spawn = UnityEngine.Object.Instantiate<GameObject>(this.CreatureToSpawn, base.transform);
		// Moving the spawn to the dying creature's parent keeps it alive when the creature's
		// object is destroyed.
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
		// The order is siblingIndex * 1000 plus the shared counter, which every spawn or teleport
		// raises.
		int siblingIndex = base.transform.parent.parent.GetSiblingIndex();
		SpawnCreature.layerOrder++;
		if (spawn.GetComponentInChildren<MeshRenderer>() != null)
		{
			spawn.GetComponentInChildren<MeshRenderer>().sortingOrder = siblingIndex * 1000 + SpawnCreature.layerOrder;
		}
		spawn.GetComponent<Creature>().sortingOrder = siblingIndex * 1000 + SpawnCreature.layerOrder;
	}

	private Creature creature;

	public GameObject CreatureToSpawn;

	public bool triggered;

	public GameObject anim;

	private bool playerAbility;
}
