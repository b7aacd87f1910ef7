using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// On death, plays an effect and spawns three CreatureToSpawn units on this creature's side, once.
/// </summary>
public class Ability_Toads : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
		// Side comes from having a PlayerBase ancestor.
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
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.anim);
			gameObject.transform.SetParent(base.gameObject.transform);
			gameObject.transform.localScale = Vector3.one * 0.3f;
			gameObject.transform.localPosition = new Vector3(0f, 10f, -100f);
			UnityEngine.Object.Destroy(gameObject, 3.5f);
			this.SpawnToads();
			this.SpawnToads();
			this.SpawnToads();
			// Flag stops repeat spawns while hit points stay at 0 or below.
			this.triggered = true;
		}
	}

	public void SpawnToads()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.CreatureToSpawn, base.transform);
		gameObject.transform.SetParent(base.transform.parent);
		if (this.playerAbility)
		{
			Creature component = gameObject.GetComponent<Creature>();
			UnitEngine.instance.PlayerUnits.Add(component);
			if (!component.projectile)
			{
				GameEngine.player_CreaturesSummoned++;
			}
		}
		else
		{
			// Enemy spawns are mirrored, since scale sign marks side.
			gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
			Creature component2 = gameObject.GetComponent<Creature>();
			UnitEngine.instance.EnemyUnits.Add(component2);
			if (!component2.projectile)
			{
				GameEngine.enemy_CreaturesSummoned++;
			}
		}
		int siblingIndex = base.transform.parent.parent.GetSiblingIndex();
		SpawnCreature.layerOrder++;
		if (gameObject.GetComponentInChildren<MeshRenderer>() != null)
		{
			// Each toad gets its own order from the incremented counter, so the three draw in
			// spawn order.
			gameObject.GetComponentInChildren<MeshRenderer>().sortingOrder = siblingIndex * 1000 + SpawnCreature.layerOrder;
		}
		gameObject.GetComponent<Creature>().sortingOrder = siblingIndex * 1000 + SpawnCreature.layerOrder;
	}

	private Creature creature;

	public GameObject CreatureToSpawn;

	public bool triggered;

	public GameObject anim;

	private bool playerAbility;
}
