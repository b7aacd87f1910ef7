using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules a quick match rests on: a creature's hit, its death, and the AI's choice of what to build.
/// </summary>
public class RuleTests : Play
{
	// A creature of that building's prefab on the first tile of its side, at x in lane 0, as SpawnCreature brings one in.
	static Creature Unit(int building, bool player, float x)
	{
		GameObject tile = player ? Active<PlayerBase>().transform.GetChild(0).gameObject : ComputerPlayer.instance.tiles[0];
		GameObject prefab = ConstructBuilding.instance.buildingPrefabs[building].GetComponent<SpawnCreature>().creature;
		Creature unit = Object.Instantiate(prefab, tile.transform).GetComponent<Creature>();
		if (!player)
			unit.transform.localScale = new Vector3(-1, 1, 1);
		(player ? UnitEngine.instance.PlayerUnits : UnitEngine.instance.EnemyUnits).Add(unit);
		unit.transform.position = new Vector3(x, tile.transform.position.y, 0);
		return unit;
	}

	// One hit of a player's creature on an enemy one that never strikes back: buildings 5r are race r's first.
	[Theory]
	[InlineData(0, 5, 0.4f, 0f, 0f, 60)]
	[InlineData(0, 5, -0.5f, 0f, 0f, 100)]
	[InlineData(0, 5, 0.5f, 0f, 1f, 100)]
	[InlineData(0, 10, 0f, 0f, 0f, 120)]
	[InlineData(10, 20, 0f, 0f, 0f, 120)]
	[InlineData(20, 15, 0f, 0f, 0f, 120)]
	[InlineData(15, 5, 0f, 0f, 0f, 120)]
	[InlineData(5, 0, 0f, 0f, 0f, 120)]
	[InlineData(10, 0, 0f, 0f, 0f, 100)]
	[InlineData(0, 5, 0f, 0f, 0f, 0, 1f)]
	public void HitDealsArmorReducedDamageCounteredByRaceDoubledByCritUnlessDodged(int attacker, int target, float armor, float armorPen, float crit, int loss, float dodge = 0f)
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		Creature a = Unit(attacker, true, 30);
		Creature b = Unit(target, false, 31);
		a.damage = 100;
		a.armorPen = armorPen;
		a.crit = crit;
		b.armor = armor;
		b.dodge = dodge;
		b.attackCooldown = 100;
		Do("wait 0.04");
		int hp = b.currentHitPoints;
		Do("wait 1.3");
		Assert.Equal(loss, hp - b.currentHitPoints);
	}

	[Fact]
	public void RampantFlamesShortensTheSummonTimeSummonBySummon()
	{
		Do("call EvolutionScreen.BuyRace 2", "call EvolutionScreen.ConfirmPurchase", "call MainMenu.QuickMatch", "call RaceData.SelectRace 2", "call InitiateGame.StartBlackheartsPearl");
		SaveLoadHandler.instance.data.MagmaFortificationTalents[17] = true;
		ComputerPlayer.instance.gameObject.SetActive(false);
		Do("call 0/BuildingLocation.SetSelection", "call 0/BuildingLocation.SetSelection", "call MagmaBuilding0/BuildingToBuild.SelectBuilding", "call ConstructBuilding.Build");
		List<float> summons = new List<float>();
		while (summons.Count < 4)
		{
			int count = UnitEngine.instance.PlayerUnits.Count;
			Do("wait 0.02");
			if (UnitEngine.instance.PlayerUnits.Count > count)
				summons.Add(Time.time);
		}
		float[] gaps = { summons[1] - summons[0], summons[2] - summons[1], summons[3] - summons[2] };
		Assert.True(gaps[0] > gaps[1] && gaps[1] > gaps[2], string.Join(", ", gaps));
	}

	[Fact]
	public void HitLeechesIsReflectedBashesStripsArmorAndEvolvesTheTarget()
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		Creature target = Unit(5, true, 30);
		Creature a = Unit(0, false, 31);
		a.damage = 100;
		a.lifesteal = 0.5f;
		a.bash = 1;
		a.moltenStrikes = 0.1f;
		target.armor = 0.3f;
		target.spikes = 0.25f;
		target.evolution = 1;
		target.attackCooldown = 100;
		Do("wait 0.04");
		a.currentHitPoints = 500;
		int damage = target.damage;
		Do("wait 1.3");
		Assert.Equal(500 + 50 - 25, a.currentHitPoints);
		Assert.Equal(100f, target.attackCooldown);
		Assert.Equal(0.2f, target.armor, 4);
		Assert.Equal(damage + 1, target.damage);
	}

	// A hit on a building takes its armor-reduced damage once.
	[Fact]
	public void HitOnABuildingDealsItsDamageOnce()
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		Creature building = ConstructBuilding.instance.ComputerBuild(ComputerPlayer.instance.tiles[0].transform, 0, 115).GetComponent<SpawnCreature>().structure;
		Creature a = Unit(0, true, building.transform.position.x - 1);
		a.damage = 100;
		building.armor = 0.4f;
		Do("wait 0.04");
		int hp = building.currentHitPoints;
		Do("wait 1.3");
		Assert.Equal(60, hp - building.currentHitPoints);
	}

	// A mech lightning passes over itself and empowers the ally in range; a revived unit that holds its attack
	// stands when its revival ends.
	[Fact]
	public void MechLightningEmpowersAnAllyAndARevivedUnitStandsAgain()
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		Creature ally = Unit(0, true, 30);
		Creature zap = Object.Instantiate(UnitEngine.instance.mechLightning, ally.transform.parent).GetComponent<Creature>();
		UnitEngine.instance.PlayerUnits.Insert(0, zap);
		zap.transform.position = ally.transform.position;
		int damage = ally.damage;
		Creature foe = Unit(0, true, 39);
		foe.damage = 0;
		foe.attackCooldown = 100;
		Creature unit = Unit(16, false, 40);
		unit.attackCooldown = 100;
		unit.GetComponent<Ability_Reanimation>().ChanceToRessurect = 1f;
		Do("wait 0.1");
		Assert.Equal(damage + 9, ally.damage);
		Do("wait 1");
		unit.currentHitPoints = 0;
		Do("wait 2.6");
		Assert.Equal("Stand_1", unit.animation.AnimationName);
	}

	// The rolls after seed 1 are 0.249 then 0.111 (second wind's chance is 0.33); after seed 0, 0.726 then 0.817.
	[Theory]
	[InlineData(1f, 0, 1, "reanimated")]
	[InlineData(0f, 0, 1, "second wind")]
	[InlineData(0f, 0, 0, "dies")]
	[InlineData(0f, -20001, 1, "removed")]
	public void DeathIsResolvedByReanimationThenSecondWindThenDeath(float reanimation, int hp, int seed, string outcome)
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		Creature unit = Unit(16, false, 40);
		unit.gameObject.AddComponent<Ability_SecondWind>();
		Ability_Reanimation reanimate = unit.GetComponent<Ability_Reanimation>();
		reanimate.ChanceToRessurect = reanimation;
		Do("wait 0.1");
		int gold = GameEngine.playerGold;
		unit.currentHitPoints = hp;
		Random.InitState(seed);
		Do("wait 0.04");
		if (outcome == "removed")
		{
			Assert.True(unit == null);
			return;
		}
		if (outcome == "dies")
		{
			Assert.StartsWith("Dead_", unit.animation.AnimationName);
			Assert.Equal(gold + 3, GameEngine.playerGold);
			Do("wait 1.6");
			Assert.True(unit == null);
			return;
		}
		Assert.Equal(outcome == "reanimated" ? unit.hitpoints : (int)(unit.hitpoints * 1.15f), unit.currentHitPoints);
		Assert.Equal(1f, unit.armor);
		Assert.Equal(0f, reanimate.ChanceToRessurect);
		Do("wait 2.6");
		Assert.Equal(0f, unit.armor);
		Assert.Equal(reanimation, reanimate.ChanceToRessurect);
	}

	// A full board of one tier; on an AI tick whose roll allows it (seed 12 rolls 0.995), one building goes up a tier
	// if gold and reserve cover it, keeping its creatures; the replaced building's recount pays the AI 20 at winrate 0.5.
	[Theory]
	[InlineData(0, 0, 400, 0, 1)]
	[InlineData(3, 2, 500, 200, 3)]
	[InlineData(2, 3, 1400, 0, 4)]
	[InlineData(1, 0, 250, 50, -1)]
	[InlineData(4, 4, 5000, 0, -1)]
	[InlineData(-1, 1, 500, 0, 2)]
	public void AiUpgradesABuildingOnAFullBoardToTheNextTierOfItsCostTable(int race, int tier, int gold, int reserve, int next)
	{
		StartQuickMatch();
		ComputerPlayer.raceIndex = race;
		float winrate = ComputerPlayer.Winrate_Ratio;
		int keep = ComputerPlayer.randomBuildGoldVar;
		ComputerPlayer.Winrate_Ratio = 0.5f;
		// Race -1 is a brawl whose AI loadout is the Undead buildings, ids 15 to 19.
		int[] ids = Enumerable.Range(0, 5).Select(t => race == -1 ? 15 + t : t + 5 * race).ToArray();
		int[] costs = race == -1 ? ids.Select(id => BrawlBuildingSelector.costs[id]).ToArray() : RaceData.BuildingCost[race];
		if (race == -1)
		{
			RaceData.ComputerBrawl_Buildings = costs;
			typeof(ComputerPlayer).GetField("brawlBuildings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ComputerPlayer.instance, ids);
		}
		foreach (GameObject tile in ComputerPlayer.instance.tiles)
			ConstructBuilding.instance.ComputerBuild(tile.transform, ids[tier], costs[tier]);
		while (Time.frameCount % 60 != 59)
			Engine.Step();
		ComputerPlayer.gold = gold;
		ComputerPlayer.randomBuildGoldVar = reserve;
		Random.InitState(12);
		Engine.Step();
		ComputerPlayer.Winrate_Ratio = winrate;
		ComputerPlayer.randomBuildGoldVar = keep;
		RaceData.ComputerBrawl_Buildings = new int[5];
		SpawnCreature[] board = ComputerPlayer.instance.tiles.Select(t => t.GetComponentInChildren<SpawnCreature>()).ToArray();
		if (next == -1)
		{
			Assert.All(board, sc => Assert.Equal(costs[tier], sc.cost));
			return;
		}
		SpawnCreature upgraded = Assert.Single(board, sc => sc.cost != costs[tier]);
		Assert.Equal(costs[next], upgraded.cost);
		Assert.Same(ConstructBuilding.instance.buildingPrefabs[ids[next]].GetComponent<SpawnCreature>().creature, upgraded.creature);
		Assert.Contains(UnitEngine.instance.EnemyUnits, u => u != null && u.transform.parent == upgraded.transform);
		Assert.Equal(gold - costs[next] + 20, ComputerPlayer.gold);
	}

	// On an empty board the AI buys, cheapest first, each tier whose strategy cap the building count is within and
	// whose cost its gold exceeds; under 5 lives it buys the dearest it can first, on the last tile of an empty lane.
	[Theory]
	[InlineData(40, 500, 0, new[] { 0, 1 }, 50)]
	[InlineData(40, 500, 10, new[] { 1 }, 165)]
	[InlineData(40, 115, 0, new int[0], 115)]
	[InlineData(4, 1200, 0, new[] { 4 }, 100)]
	public void AiBuildsTheTiersItsStrategyAndGoldAllow(int lives, int gold, int built, int[] tiers, int left)
	{
		StartQuickMatch();
		ComputerPlayer.raceIndex = 0;
		ComputerPlayer.strategy[0] = 8;
		ComputerPlayer.strategy[1] = 10;
		InitiateGame.instance.livesEnemy.GetComponentInChildren<UnityEngine.UI.Text>().text = lives.ToString();
		while (Time.frameCount % 60 != 59)
			Engine.Step();
		ComputerPlayer.gold = gold;
		ComputerPlayer.buildingsBuilt = built;
		Engine.Step();
		SpawnCreature[] buildings = ConstructBuilding.EnemyBuildings.ToArray();
		Assert.Equal(tiers.Select(t => RaceData.Marsh_BuildingCosts[t]), buildings.Select(sc => sc.cost));
		Assert.Equal(left, ComputerPlayer.gold);
		if (lives < 5)
			Assert.Equal("3", buildings[0].transform.parent.name);
	}
}
