/*
 * Runs a building that creates its creature again and again for one side. Start chooses the
 * talents by side: the saved data for the player's base, otherwise ComputerPlayer.Talents. It then
 * strengthens the structure according to the race flags of the creature it spawns, schedules the
 * repeating race effects, and queues the first Spawn. Each Spawn creates the unit, may create
 * extra ones on random chances, and then queues itself again. SpawnUnit registers each unit in
 * UnitEngine's list for its side, gives it a sort order, and applies the talents and, for the
 * player's own creature, the match upgrades. Update removes the building once its structure dies,
 * and OnDestroy stops all the queued calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnCreature : MonoBehaviour 
{
	public GameObject creature;
	/// <summary>
	/// Not fixed: the Marsh spawn talent shrinks it in Start, and Rampant Flames shrinks it again
	/// on each Spawn.
	/// </summary>
	public float spawnInterval;
	public Creature structure;
	public int cost;
	// Its place in ConstructBuilding.buildingPrefabs: Marsh's buildings 1 to 5 are 0 to 4.
	public int buildingIndex;
	/// <summary>
	/// Shared by every building and only ever increased, so each new unit sorts above the earlier
	/// ones on the same tile.
	/// </summary>
	public static int layerOrder;

	bool playerBuilding;
	Data talents;
	float evilTwinChance;
	int blight;
	float powerSource;
	float rampantFlames;

	void Start()
	{
		// The side is decided by whether a PlayerBase sits among the parents.
		playerBuilding = GetComponentInParent<PlayerBase>() != null;
		if(playerBuilding)
		{
			// If the side's talents are null, ApplyTalents returns at once and none of the bonuses
			// below apply.
			talents = SaveLoadHandler.instance.data;
		}
		else
		{
			talents = ComputerPlayer.Talents;
		}

		// The building's race is its creature's race.
		Creature body = creature.GetComponent<Creature>();
		// The race checks are separate ifs, so a creature with several race flags gets each
		// matching bonus.
		if(talents != null)
		{
			if(body.marshType)
			{
				AddLife(structure, talents.Marsh_BuildingHpPercentage(), 0);
				structure.armor += talents.Marsh_BuildingArmor();
				structure.regeneration += talents.Marsh_BuildingRegen();
				// With a 0.25 bonus, a 10 s interval becomes 8 s.
				spawnInterval /= 1f + talents.Marsh_BuildingSpawn();
				if(talents.Marsh_Regrowth())
				{
					InvokeRepeating("Regrowth", 8, 8);
				}
			}
			if(body.giantType)
			{
				AddLife(structure, talents.Giants_BuildingLifePercent(), 0);
				structure.spikes += talents.Giants_BuildingSpikes();
			}
			if(body.magmaType)
			{
				AddLife(structure, talents.Magma_BuildingLifePercent(), 0);
				structure.armor += talents.Magma_BuildingArmorPercent();
				structure.spikesOverTime += talents.Magma_BuildingDOTSpikes();
				structure.fireballSummonChance += talents.Magma_BuildingFireBallPercent();
				rampantFlames = talents.Magma_RampantFlames();
			}
			if(body.undeadType)
			{
				AddLife(structure, talents.Undead_BuildingLifePercent(), 0);
				structure.armor += talents.Undead_BuildingArmor();
				evilTwinChance = talents.Undead_EvilTwinChance();
				blight = talents.Undead_Blight();
				if(blight > 0)
				{
					InvokeRepeating("Blight", 5, 5);
				}
			}
			if(body.mechType)
			{
				AddLife(structure, talents.Mech_BuildingHitpointsPercent(), 0);
				structure.armor += talents.Mech_BuildingArmorBonus();
				structure.regeneration += talents.Mech_BuildingRegeneration();
				powerSource = talents.Mech_BuildingPowerSource();
				if(powerSource > 0)
				{
					InvokeRepeating("PowerSource", 15, 15);
				}
			}
		}

		// The first unit always comes 1 s after Start, whatever the interval is.
		Invoke("Spawn", 1);
	}

	void Update()
	{
		// The null check also covers a structure Creature that Unity has already destroyed.
		if(structure == null || structure.currentHitPoints <= 0)
		{
			// The creatures move to the tile so they live on, and the tile is free again.
			Creature[] creatures = GetComponentsInChildren<Creature>();
			foreach(Creature c in creatures)
			{
				if(c != structure)
				{
					c.transform.SetParent(transform.parent);
				}
			}
			// The structure is a child too, so it is destroyed together with the building.
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		CancelInvoke();
	}

	void Spawn()
	{
		SpawnUnit(creature);

		// summonChance is compared as a percent from 0 to 100, while the other two chances are
		// fractions from 0 to 1. Each chance is rolled on its own, so one Spawn can create up to
		// four units.
		if(Random.value * 100f < GoldenvaleObjective.summonChance)
		{
			SpawnUnit(creature);
		}
		if(Random.value < evilTwinChance)
		{
			SpawnUnit(creature);
		}
		if(Random.value < structure.fireballSummonChance)
		{
			SpawnUnit(UnitEngine.instance.fireball);
		}

		// Rampant Flames shortens each next summon; the player's summon rate upgrades count on top.
		spawnInterval *= 1f - rampantFlames;
		Invoke("Spawn", spawnInterval / (1f + 0.04f * SummonRateUpgrades()));
	}

	public void PlayerSpawnSpaceMech()
	{
		// The space mech is not the building's own creature, so it gets talents but no upgrades.
		Creature unit = SpawnUnit(UnitEngine.instance.spaceMech);
		unit.spaceLanding = true;
	}

	Creature SpawnUnit(GameObject prefab)
	{
		// Created as a child of the building, which is why Update finds it and reparents it.
		GameObject newCreature = Instantiate(prefab, transform);
		Creature unit = newCreature.GetComponent<Creature>();
		if(playerBuilding)
		{
			UnitEngine.instance.PlayerUnits.Add(unit);
		}
		else
		{
			// A negative x scale mirrors enemy units so they face the other way.
			newCreature.transform.localScale = new Vector3(-1, 1, 1);
			UnitEngine.instance.EnemyUnits.Add(unit);
		}

		// The sort order is the tile's sibling index * 1000 plus the counter, so tile 3 with a
		// counter of 57 gives 3057.
		int siblingIndex = transform.parent.GetSiblingIndex();
		layerOrder++;
		if(newCreature.GetComponentInChildren<MeshRenderer>() != null)
		{
			newCreature.GetComponentInChildren<MeshRenderer>().sortingOrder = siblingIndex * 1000 + layerOrder;
		}
		unit.sortingOrder = siblingIndex * 1000 + layerOrder;

		ApplyTalents(unit);
		// Extra copies of the building's own creature get the upgrades too, but fireballs,
		// lightning and space mechs do not.
		if(playerBuilding && prefab == creature)
		{
			ApplyUpgrades(unit);
		}
		return unit;
	}

	// The match's upgrades (Upgrades) of the player's Marsh buildings 1 to 5. A level is one step of the matching Marsh
	// talent: summon rate 4%, attack 5%, hit points 32, venom 6% of the damage.
	int SummonRateUpgrades()
	{
		if(!playerBuilding)
		{
			return 0;
		}
		// Buildings 3 and 5 (indices 2 and 4) have no summon rate upgrade, so they fall through to
		// 0.
		if(buildingIndex == 0)
		{
			return Upgrades.Marsh_01_SummonRate;
		}
		if(buildingIndex == 1)
		{
			return Upgrades.Marsh_02_SummonRate;
		}
		if(buildingIndex == 3)
		{
			return Upgrades.Marsh_04_SummonRate;
		}
		return 0;
	}

	void ApplyUpgrades(Creature unit)
	{
		int attack = 0;
		int hitPoints = 0;
		if(buildingIndex == 0)
		{
			attack = Upgrades.Marsh_01_Attack;
		}
		else if(buildingIndex == 1)
		{
			hitPoints = Upgrades.Marsh_02_HitPoints;
		}
		else if(buildingIndex == 2)
		{
			hitPoints = Upgrades.Marsh_03_HitPoints;
			if(Upgrades.Marsh_03_Venom)
			{
				// Uses the damage after talents, since ApplyTalents has already run in SpawnUnit.
				unit.venom += unit.damage * 0.06f;
			}
		}
		else if(buildingIndex == 3)
		{
			hitPoints = Upgrades.Marsh_04_HitPoints;
			attack = Upgrades.Marsh_04_Attack;
		}
		else if(buildingIndex == 4)
		{
			hitPoints = Upgrades.Marsh_05_HitPoints;
			attack = Upgrades.Marsh_05_Attack;
			if(Upgrades.Marsh_05_SummonToad)
			{
				// The prefab must already carry an Ability_Toads component, because this only
				// enables it.
				unit.GetComponent<Ability_Toads>().enabled = true;
			}
		}
		// Upgrade level 3 adds 96 to both maximum and current hit points.
		AddLife(unit, 0, 32 * hitPoints);
		// The result is cut to an int, so damage 23 with attack 2 gives 23 * 1.1 = 25.3, which
		// becomes 25.
		unit.damage = (int)(unit.damage * (1f + 0.05f * attack));
	}

	/// <summary>
	/// In each race block, damage is scaled before venom and immolation are worked out from it. For
	/// example, damage 20 with +10% becomes 22, and a 0.25 damage-over-time talent then adds 5.5
	/// venom.
	/// </summary>
	void ApplyTalents(Creature unit)
	{
		if(talents == null)
		{
			return;
		}

		if(unit.marshType)
		{
			AddLife(unit, talents.Marsh_CreatureLifePercentage(), talents.Marsh_CreatureLifeValue());
			unit.damage = (int)(unit.damage * (1f + talents.Marsh_CreatureDamagePercent()));
			unit.crit += talents.Marsh_CriticalStrike();
			unit.dodge += talents.Marsh_DodgeChance();
			unit.speed *= 1f + talents.Marsh_MoveSpeedBonus();
			unit.attackCooldown /= 1f + talents.Marsh_CreatureAttackSpeed();
			unit.venom += unit.damage * talents.Marsh_CreatureDamageOverTime();
			if(talents.Marsh_Evolution())
			{
				unit.evolution = 1;
			}
		}

		if(unit.giantType)
		{
			AddLife(unit, talents.Giants_CreatureLifePercentage(), talents.Giants_CreatureLifeValue());
			unit.regeneration += talents.Giants_CreatureRegen();
			unit.armor += talents.Giants_CreatureArmor();
			unit.damage = (int)(unit.damage * (1f + talents.Giants_CreatureDamagePercentage()));
			unit.crit += talents.Giants_CreatureCritPercent();
			unit.armorPen += talents.Giants_CreatureArmorPenetration();
			unit.bash += talents.Giants_CreatureBash();
			if(talents.Giants_SecondWind())
			{
				Ability_SecondWind secondWind = unit.gameObject.AddComponent<Ability_SecondWind>();
				// A unit with Ability_SuicideBomber is flagged as a magma giant for Second Wind.
				secondWind.magmaGiant = unit.GetComponent<Ability_SuicideBomber>() != null;
			}
			if(talents.Giants_Enrage())
			{
				unit.gameObject.AddComponent<Ability_Enrage>();
			}
		}

		if(unit.magmaType)
		{
			AddLife(unit, talents.Magma_CreatureLifePercent(), talents.Magma_CreatureLifeValue());
			unit.damage = (int)(unit.damage * (1f + talents.Magma_CreatureDamagePercent()));
			unit.crit += talents.Magma_CriticalStrike();
			unit.venom += unit.damage * talents.Magma_Ignite();
			unit.moltenStrikes += talents.Magma_MoltenStrikes();
			unit.burningWill += talents.Magma_BurningWillDamage();
			unit.magmaDOTboost += talents.Magma_DOTBoost();
			if(talents.Magma_Immolate() > 0)
			{
				unit.immolation += talents.Magma_Immolate();
				Ability_Immolation immolate = unit.gameObject.AddComponent<Ability_Immolation>();
				// Uses the immolation total added up so far, times the scaled damage, cut to an
				// int.
				immolate.damageAmount = (int)(unit.damage * unit.immolation);
			}
			Ability_SuicideBomber bomber = unit.GetComponent<Ability_SuicideBomber>();
			if(bomber != null)
			{
				bomber.damage = (int)(bomber.damage * (1f + talents.Magma_MagmaGiantExplosionDamagePercent()));
			}
		}

		if(unit.undeadType)
		{
			AddLife(unit, talents.Undead_CreatureLifePercentage(), talents.Undead_CreatureLifeValue());
			unit.regeneration += talents.Undead_CreatureRegen();
			unit.damage = (int)(unit.damage * (1f + talents.Undead_CreatureDamagePercent()));
			unit.crit += talents.Undead_CriticalStrike();
			unit.lifesteal += talents.Undead_LifeSteal();
			unit.nightfury += talents.Undead_Nightfury();
			unit.shadowbane += talents.Undead_Shadowbane();
			unit.haunt += talents.Undead_Haunt();
			if(talents.Undead_Demon())
			{
				unit.demonForm = 0.1f;
			}
			if(talents.Undead_ArmyOfTheDead() > 0)
			{
				Ability_Reanimation reanimation = unit.GetComponent<Ability_Reanimation>();
				// A reanimation component already on the prefab is kept and its chance is raised;
				// otherwise a new one is added with the Second Wind animation.
				if(reanimation == null)
				{
					reanimation = unit.gameObject.AddComponent<Ability_Reanimation>();
					reanimation.ressurrectAnimation = UnitEngine.instance.SecondWind;
				}
				reanimation.ChanceToRessurect += talents.Undead_ArmyOfTheDead();
			}
		}

		if(unit.mechType)
		{
			AddLife(unit, talents.Mech_CreatureLifePercentage(), talents.Mech_CreatureLifeValue());
			unit.damage = (int)(unit.damage * (1f + talents.Mech_CreatureDamagePercent()));
			unit.crit += talents.Mech_CriticalStrike();
			unit.criticalLifeSteal += talents.Mech_CriticalLifesteal();
			unit.mechEnergyBurst += talents.Mech_EnergyLightningSummon();
			if(talents.Mech_CounterStrike())
			{
				unit.counterstrike = true;
			}
			unit.spareParts += talents.Mech_SpareParts();
			unit.spikes += talents.Mech_SharpArmor();
			unit.shockwave += talents.Mech_Shockwave();
		}
	}

	void AddLife(Creature c, float percent, int value)
	{
		// The percent is applied first and the flat value after it: 150 hit points with 0.1 and 20
		// gives 165 + 20 = 185. Both maximum and current hit points change.
		c.hitpoints = (int)(c.hitpoints * (1f + percent)) + value;
		c.currentHitPoints = (int)(c.currentHitPoints * (1f + percent)) + value;
	}

	void Regrowth()
	{
		// Gives 80 hit points to each living unit of the building's own side within 3 units, so 4
		// units add 320 to the healing stats.
		int healed = ChangeLife(playerBuilding, 80, 3);
		if(playerBuilding)
		{
			GameEngine.player_HealingDone += healed;
		}
		else
		{
			GameEngine.enemy_HealingDone += healed;
		}
	}

	void Blight()
	{
		// Targets the other side at any range with a negative amount. Blight 10 on 6 enemies
		// returns -60, which is counted as 60 damage.
		int dealt = -ChangeLife(!playerBuilding, -blight, float.MaxValue);
		if(playerBuilding)
		{
			GameEngine.player_DamageDealt += dealt;
		}
		else
		{
			GameEngine.enemy_DamageDealt += dealt;
		}
	}

	// Adds amount to the hit points of each living unit of a side within range of the building; returns the total.
	int ChangeLife(bool playerSide, int amount, float range)
	{
		List<Creature> units = playerSide ? UnitEngine.instance.PlayerUnits : UnitEngine.instance.EnemyUnits;
		int total = 0;
		for(int i = 0; i < units.Count; i++)
		{
			// Skips destroyed units, projectiles and units that are already dead.
			if(units[i] == null || units[i].projectile || units[i].currentHitPoints <= 0)
			{
				continue;
			}
			if(Vector3.Distance(units[i].transform.position, transform.position) < range)
			{
				units[i].currentHitPoints += amount;
				total += amount;
			}
		}
		return total;
	}

	void PowerSource()
	{
		// Rolled every 15 s; powerSource is the chance of creating one mech lightning unit.
		if(Random.value < powerSource)
		{
			SpawnUnit(UnitEngine.instance.mechLightning);
		}
	}
}
