/*
 * Drives whole matches with player commands and checks the outcome in match state, currency,
 * prefabs and saved preferences. The Play base gives each test fresh saved data and starts a new
 * run, and Do passes each command line on to the host. Build is the command sequence these tests
 * use to place a player building. Most tests switch off the ComputerPlayer object so the enemy
 * adds no buildings of its own. Some tests also set the enemy lives label to "1" so that one point
 * of damage can end the match inside a single wait.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchTests : Play
{
	/// <summary>
	/// Selects the tile twice, then the named BuildingToBuild, then confirms with
	/// ConstructBuilding.Build; the tile is given by its object name, such as "4".
	/// </summary>
	void Build(int tile, string building)
	{
		Do("call " + tile + "/BuildingLocation.SetSelection", "call " + tile + "/BuildingLocation.SetSelection", "call " + building + "/BuildingToBuild.SelectBuilding", "call ConstructBuilding.Build");
	}

	[Fact]
	public void QuickMatchIsPlayedToVictoryAndPaysByDifficulty()
	{
		StartQuickMatch();
		Assert.True(InitiateGame.instance.Battlefield.activeSelf);
		Assert.False(MainMenu.instance.gameObject.activeSelf);
		// Play starts every test on fresh saved data, so starting this match makes it the first
		// game counted.
		Assert.Equal(1, PlayerPrefs.GetInt("GamesTotal"));
		int gold = Currency.gold, gems = Currency.gems;
		ComputerPlayer.instance.gameObject.SetActive(false);
		// With the enemy left on one life, the Marsh building placed on tile 4 has the 60-second
		// wait to win the match.
		InitiateGame.instance.livesEnemy.GetComponentInChildren<UnityEngine.UI.Text>().text = "1";
		Build(4, "MarshBuilding0");
		Do("wait 60");
		// The win pays 25 gold per difficulty step, counting from 1: Difficulty 0 pays 25 and
		// Difficulty 3 pays 100.
		Assert.Equal(gold + 25 * (InitiateGame.Difficulty + 1), Currency.gold);
		Assert.True(Currency.gems > gems);
		Assert.True(EndgameStats.instance.gameObject.activeSelf);
		Assert.True(MainMenu.instance.gameObject.activeSelf);
		Assert.False(InitiateGame.instance.Battlefield.activeSelf);
		// The win is stored under a key that ends with the computer player's race index.
		Assert.Equal(1, PlayerPrefs.GetInt("Wins0," + ComputerPlayer.raceIndex));
	}

	[Fact]
	public void BuildingsSpawnUnitsWithTalentsAndEnemyUnitsAreMirrored()
	{
		StartQuickMatch();
		// The talent is switched on in the save data after the match has started, and the hitpoint
		// check below expects it to add 32 before the map life factor.
		SaveLoadHandler.instance.data.MarshSurvivalTalents[1] = true;
		ComputerPlayer.instance.gameObject.SetActive(false);
		Build(0, "MarshBuilding0");
		// Builds building 0 at cost 115 on the computer's first tile, so the spawned enemy
		// creature can be checked for its parent.
		SpawnCreature enemy = ConstructBuilding.instance.ComputerBuild(ComputerPlayer.instance.tiles[0].transform, 0, 115).GetComponent<SpawnCreature>();
		Do("wait 2");
		Creature prefab = ConstructBuilding.PlayerBuildings[0].creature.GetComponent<Creature>();
		Creature mine = UnitEngine.instance.PlayerUnits.First(u => u.marshType);
		// Talent bonus first, then the player's map factor, then truncation: a 100-hitpoint prefab
		// under a 1.2 factor gives (100+32)*1.2=158.4, stored as 158.
		Assert.Equal((int)((prefab.hitpoints + 32) * MapStrengthWeakness.playerMapLifeChange), mine.hitpoints);
		Creature theirs = UnitEngine.instance.EnemyUnits.Single();
		Assert.Same(enemy.transform, theirs.transform.parent);
		// Enemy creatures face the other way through a negative x scale.
		Assert.True(theirs.transform.localScale.x < 0);
		// The enemy copy of the same prefab gets no talent bonus and is scaled by the enemy's map
		// factor.
		Assert.Equal((int)(prefab.hitpoints * MapStrengthWeakness.enemyMapLifeChange), theirs.hitpoints);
	}

	// A talent of the player's race gives its building or creature what the talent's text says.
	[Theory]
	[InlineData(1, "GiantsSurvivalTalents", 2, "hitpoints", 100)]
	[InlineData(1, "GiantsFortificationTalents", 6, "spikes", 0.1)]
	[InlineData(4, "MechAttackTalents", 1, "crit", 0.05)]
	[InlineData(4, "MechFortificationTalents", 12, "powerSource", 0.08)]
	public void ATalentGivesWhatItsTextSays(int race, string tree, int talent, string stat, double amount)
	{
		// The race is bought and then selected, so that the building named with
		// ComputerPlayer.race[race] below belongs to the player.
		Do("call EvolutionScreen.BuyRace " + race, "call EvolutionScreen.ConfirmPurchase", "call MainMenu.QuickMatch", "call RaceData.SelectRace " + race, "call InitiateGame.StartBlackheartsPearl");
		((List<bool>)typeof(Data).GetField(tree).GetValue(SaveLoadHandler.instance.data))[talent] = true;
		ComputerPlayer.instance.gameObject.SetActive(false);
		Build(0, ComputerPlayer.race[race] + "Building0");
		// 1.1 seconds is enough for exactly one creature to spawn, which Single below requires.
		Do("wait 1.1");
		SpawnCreature building = ConstructBuilding.PlayerBuildings[0];
		Creature prefab = building.creature.GetComponent<Creature>();
		Creature unit = UnitEngine.instance.PlayerUnits.Single();
		// All four gains are computed in every case, and the stat name picks one of them;
		// powerSource is a non-public field of SpawnCreature, so it is read through reflection.
		double[] gained =
		{
			unit.hitpoints - (int)(prefab.hitpoints * MapStrengthWeakness.playerMapLifeChange),
			building.structure.spikes,
			unit.crit - prefab.crit,
			(float)typeof(SpawnCreature).GetField("powerSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(building)
		};
		// The comparison is made to four decimal places because float values such as 0.08 don't
		// convert to the exact double given in the case data.
		Assert.Equal(amount, gained[System.Array.IndexOf(new[] { "hitpoints", "spikes", "crit", "powerSource" }, stat)], 4);
	}

	[Fact]
	public void AnUpgradeBoughtInAMatchShowsInTheNextCreatureOfItsBuilding()
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		// Match gold is raised so that upgrade 3 is affordable.
		GameEngine.playerGold = 1000;
		Build(0, "MarshBuilding1");
		Do("wait 1.1");
		Creature prefab = ConstructBuilding.PlayerBuildings[0].creature.GetComponent<Creature>();
		Creature first = UnitEngine.instance.PlayerUnits.Single();
		// The upgrade is bought after the first creature already exists, and 7.3 seconds leaves
		// time for at least one more spawn.
		Do("call Upgrades.SelectUpgrade 3", "call Upgrades.Upgrade", "wait 7.3");
		Creature next = UnitEngine.instance.PlayerUnits.Last();
		Assert.NotSame(first, next);
		Assert.Equal((int)(prefab.hitpoints * MapStrengthWeakness.playerMapLifeChange), first.hitpoints);
		// Only the creature spawned after the purchase carries the +32: with 100 hitpoints and a
		// 1.2 factor, first has 120 and next has 158.
		Assert.Equal((int)((prefab.hitpoints + 32) * MapStrengthWeakness.playerMapLifeChange), next.hitpoints);
	}

	[Fact]
	public void DestroyedBuildingFreesItsTile()
	{
		StartQuickMatch();
		ComputerPlayer.instance.gameObject.SetActive(false);
		Build(0, "MarshBuilding0");
		SpawnCreature building = ConstructBuilding.PlayerBuildings[0];
		// Setting hit points to zero and waiting one second leaves it to the match's own checks to
		// destroy the building.
		building.structure.currentHitPoints = 0;
		Do("wait 1");
		// Unity's overloaded == treats a destroyed object as null; Assert.Null would check the
		// plain C# reference, which isn't null.
		Assert.True(building == null);
		Assert.Null(Host.Named("0").GetComponentInChildren<SpawnCreature>());
	}

	[Fact]
	public void BrawlTakesTheBetAndPaysItBackTwiceOnAWin()
	{
		// 100 starting gold plus 900, minus 50 for Marsh, leaves 950 before the bet.
		Currency.instance.ChangeGold(900);
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase", "open BrawlBuildingSelector", "call BetWindow.SelectGoldBet 1");
		int gold = Currency.gold;
		// Five picks fill the brawl draft.
		for (int i = 0; i < 5; i++)
			Do("call BrawlBuildingSelector.SelectBuilding " + i);
		Do("call BrawlBuildingSelector.StartGame");
		// Starting the game takes the bet, which is 100 gold for gold bet 1.
		Assert.Equal(gold - 100, Currency.gold);
		Assert.Equal(-1, GameEngine.playerRaceIndex);
		// Finds the slot with the lowest brawl cost, then maps it through Selected and
		// buildingIndices to the building id that ConstructBuilding should receive.
		int cheapest = System.Array.IndexOf(RaceData.Brawl_Buildings, RaceData.Brawl_Buildings.Min());
		int drafted = BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[cheapest]];
		ComputerPlayer.instance.gameObject.SetActive(false);
		InitiateGame.instance.livesEnemy.GetComponentInChildren<UnityEngine.UI.Text>().text = "1";
		Build(4, "BrawlBuilding" + cheapest);
		Assert.Equal(drafted, ConstructBuilding.instance.buildingToBuildIndex);
		Do("wait 60");
		// The bet is taken at the start and twice the bet is paid on the win, so the net gain is
		// 100 - 100 + 200 = +100.
		Assert.Equal(gold + 100, Currency.gold);
	}

	[Fact]
	public void ConcedingLosesTheMatch()
	{
		StartQuickMatch();
		int gold = Currency.gold;
		// A loss pays no gold, so the balance is unchanged after the concede.
		Do("call DamagePlayer.Concede", "wait 2");
		Assert.True(EndgameStats.instance.enemyWinHighlight.activeSelf);
		Assert.False(InitiateGame.instance.Battlefield.activeSelf);
		Assert.Equal(gold, Currency.gold);
	}

	[Fact]
	public void CoinsAndUpgradesSpendAndGiveMatchGold()
	{
		StartQuickMatch();
		// Eight seconds of play lets either a single coin or a coin pile appear, and the test
		// collects whichever it finds.
		Do("wait 8");
		int gold = GameEngine.playerGold;
		CoinSingle coin = Object.FindObjectsOfType<CoinSingle>().FirstOrDefault();
		CoinPile pile = Object.FindObjectsOfType<CoinPile>().FirstOrDefault();
		Do(coin != null ? "call CoinSingle.CollectCoin" : "call CoinPile.CollectCoin");
		// A single coin gives 5 match gold and a pile gives 20.
		Assert.Equal(gold + (coin != null ? 5 : 20), GameEngine.playerGold);
		Assert.False(coin != null ? coin.gameObject.activeSelf : pile.gameObject.activeSelf);
		Do("call Upgrades.SelectUpgrade 0", "call Upgrades.Upgrade");
		Assert.Equal(gold + (coin != null ? 5 : 20) - Upgrades.GoldCost[0], GameEngine.playerGold);
		// The enemy name label shows the difficulty as one of four names, indexed by
		// InitiateGame.Difficulty from 0 to 3.
		Assert.Equal("AI - " + new[] { "Recruit", "Normal", "Veteran", "Elite" }[InitiateGame.Difficulty], Active<EnemyPlayerNameInGame>().GetComponentInChildren<UnityEngine.UI.Text>().text);
	}
}
