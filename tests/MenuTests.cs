/*
 * Checks the main menu and what it saves: first-run defaults, race unlocks, talent evolution,
 * lives and gold upgrades, rewarded video, music, the store prompt after a match, and talent
 * costs. Each test drives screens with open, close, call and wait commands through Do, then reads
 * UI text, Currency, PlayerPrefs and the save data. Restart from the Play base starts a new run on
 * the same saved data, so tests can check what survived. Reflection builds Data and screen field
 * names from the race and tree arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Listed in race index order, and each name is the prefix of the Data talent fields, such as
	/// MarshAttackTalents.
	/// </summary>
	static readonly string[] races = { "Marsh", "Giants", "Magma", "Undead", "Mech" };
	/// <summary>
	/// Each tree name sits between the race and "Talents" in a Data field name.
	/// </summary>
	static readonly string[] trees = { "Attack", "Fortification", "Survival" };

	/// <summary>
	/// Whole seconds since the Unix epoch in UTC, on the same scale as the AdVideoCooldown value it
	/// is compared with.
	/// </summary>
	static int Now()
	{
		return (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
	}

	[Fact]
	public void FirstRunGivesANewPlayerNameGoldGemsRacePickerThemeAndFadingBackgrounds()
	{
		// Single throws unless exactly one background is active.
		GameObject first = MainMenu.instance.backgrounds.Single(b => b.activeSelf);
		Assert.Matches("^Player[0-9]+$", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("100", Currency.instance.goldText.text);
		Assert.Equal("3", Currency.instance.gemsText.text);
		Assert.True(MainMenu.instance.newPlayerSelectRace.activeSelf);
		Assert.True(Music.instance.MainTheme.activeSelf);
		// After eight seconds a different background must be the only active one and be fully
		// opaque.
		Do("wait 8");
		GameObject next = MainMenu.instance.backgrounds.Single(b => b.activeSelf);
		Assert.NotSame(first, next);
		Assert.True(next.GetComponent<Image>().color.a >= 1f);
	}

	[Fact]
	public void UnlockingARaceSpendsItsPriceAndIsRefusedWhenGoldIsShort()
	{
		// Marsh costs 50, so the starting 100 gold drops to 50, and owning a race hides the
		// new-player picker.
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase");
		Assert.Equal(1, PlayerPrefs.GetInt("MarshUnlocked"));
		Assert.Equal("50", Currency.instance.goldText.text);
		Assert.False(MainMenu.instance.newPlayerSelectRace.activeSelf);
		// Giants costs 300, more than the 50 left, so the purchase is refused: the not-enough-gold
		// notice shows and neither gold nor the unlock pref changes.
		Do("open EvolutionScreen", "call EvolutionScreen.BuyRace 1", "call EvolutionScreen.ConfirmPurchase");
		EvolutionScreen screen = Active<EvolutionScreen>();
		Assert.False(screen.MarshLockButton.activeSelf);
		Assert.Equal("300", screen.costText.text);
		Assert.True(screen.notEnoughGold.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("GiantsUnlocked"));
		Assert.Equal(50, Currency.gold);
	}

	[Fact]
	public void EvolvingATalentCostsGemsByTalentsOwnedAndIsSavedWhenTheScreenCloses()
	{
		// A new player has 3 gems. The first talent costs 1 gem and the second costs 2, which
		// leaves 0 gems, so the third is refused.
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase", "open EvolutionScreen", "open MarshEvolution_Attack",
			"call MarshEvolution_Attack.Select 0/0", "call MarshEvolution_Attack.Evolve", "call MarshEvolution_Attack.Select 1/1");
		MarshEvolution_Attack tree = Active<MarshEvolution_Attack>();
		Assert.Equal("2", tree.CostLabels[1].GetComponentInChildren<Text>().text);
		Do("call MarshEvolution_Attack.Evolve", "call MarshEvolution_Attack.Select 2/3", "call MarshEvolution_Attack.Evolve");
		Assert.True(tree.NotEnoughGems.activeSelf);
		Assert.Equal("0", Currency.instance.gemsText.text);
		// Restart with quit false skips the quit path, so the talents seen below must already have
		// been saved when the screens closed.
		Do("close MarshEvolution_Attack", "close EvolutionScreen");
		Restart(quit: false);
		Do("open EvolutionScreen");
		Assert.Equal("2", Active<EvolutionScreen>().MarshAttack.text);
		Assert.Equal("2", Active<EvolutionScreen>().MarshLevel.text);
	}

	[Fact]
	public void LivesAndGoldUpgradesAreBoughtAndRefusedWhenGoldIsShort()
	{
		// Before any gold is added, completing the lives upgrade changes nothing: lives stay at 30
		// and gold stays at 100.
		Do("open LivesGoldUpgrades", "call LivesGoldUpgrades.UpgradeLives", "call LivesGoldUpgrades.CompleteLivesUpgrade");
		LivesGoldUpgrades screen = Active<LivesGoldUpgrades>();
		Assert.Equal("30", screen.extraLives.text);
		Assert.Equal(100, Currency.gold);
		Currency.instance.ChangeGold(400);
		// At level 0 each upgrade costs 250, so the 500 gold pays for one lives level and one gold
		// level and leaves 0.
		Do("call LivesGoldUpgrades.CompleteLivesUpgrade", "call LivesGoldUpgrades.UpgradeGold", "call LivesGoldUpgrades.CompleteGoldUpgrade");
		Assert.Equal("31", screen.extraLives.text);
		Assert.Equal("+1%", screen.extraGold.text);
		Assert.Equal("0", Currency.instance.goldText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("ExtraLives"));
		Assert.Equal(1, PlayerPrefs.GetInt("ExtraGold"));
	}

	[Fact]
	public void RewardedVideoPaysPerUnlockedRaceAndShowsTheCooldown()
	{
		// With Marsh bought and Mech flagged as unlocked, two races count toward the reward: gold
		// goes 50 to 130 (+80) and gems go 3 to 9.
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase");
		PlayerPrefs.SetInt("MechUnlocked", 1);
		Do("call Ads.AD_VIDEO_BUTTON");
		Assert.Equal("130", Currency.instance.goldText.text);
		Assert.Equal("9", Currency.instance.gemsText.text);
		Assert.Equal("+80", RewardDialog.instance.goldText.text);
		Assert.True(Ads.instance.unavailable.activeSelf);
		// The cooldown ends three hours ahead, with ten seconds allowed for the time between
		// setting and checking it.
		Assert.InRange(PlayerPrefs.GetInt("AdVideoCooldown") - Now(), 3 * 3600 - 10, 3 * 3600);
		// 1 h 2 min 30 s left: the label refreshes every 600 frames and rounds the minutes up.
		PlayerPrefs.SetInt("AdVideoCooldown", Now() + 3750);
		// 21 seconds is enough for a refresh: 3750 - 21 = 3729 seconds, which is 1 h 2 min 9 s,
		// and rounding the minutes up gives "1h 3m".
		Do("wait 21");
		Assert.Equal("1h 3m", Ads.instance.timeText.text);
	}

	[Fact]
	public void ACoveredButtonRefusesTheClickUntilItsCoverIsGone()
	{
		// For a new player the race picker covers the video button, so gold stays at 100. After
		// Marsh is bought, the first video pays 40 (50 to 90) and the second click is refused.
		Do("call Ads.AD_VIDEO_BUTTON");
		Assert.Equal(100, Currency.gold);
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase", "call Ads.AD_VIDEO_BUTTON", "call Ads.AD_VIDEO_BUTTON");
		Assert.Equal(90, Currency.gold);
	}

	[Fact]
	public void MapTrackPlaysPopupsFadeTheMusicAndTheMuteIsRemembered()
	{
		// Starting a quick match switches to the map's track, and HideAll brings back the main
		// theme.
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase", "call MainMenu.QuickMatch");
		Assert.True(Music.instance.BlackheartsPearl.activeSelf);
		Assert.False(Music.instance.MainTheme.activeSelf);
		Do("call InitiateGame.HideAll");
		Assert.True(Music.instance.MainTheme.activeSelf);
		Assert.False(Music.instance.BlackheartsPearl.activeSelf);
		// Muting sets the listener volume to 0, and after a new run both the volume and the toggle
		// still show it muted.
		Do("call MusicToggle.AdjustMusicVolume");
		Assert.Equal(0f, AudioListener.volume);
		Restart();
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Active<MusicToggle>().GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void AfterMoreThanFourGamesTheEndOfAMatchAsksForAReviewThatOpensTheStore()
	{
		// With 4 games already counted, starting this match makes 5, which is more than four.
		PlayerPrefs.SetInt("GamesTotal", 4);
		StartQuickMatch();
		Do("call Victory.EndGame");
		Assert.True(AskForReview.instance.ReviewWindow.activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt("ReviewPromptNext"));
		// The store is only seen through console output, so Console.Out is swapped for a
		// StringWriter and put back in finally even if the call throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Do("call AskForReview.GoToStore");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("OpenURL: market://details?id=", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("Review"));
	}

	[Fact]
	public void TalentsAreWrittenOnQuitAndReadBackOnTheNextRun()
	{
		// Restart uses the quit path here, which must write the save file that the next run reads
		// back.
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase", "open EvolutionScreen", "open MarshEvolution_Survival",
			"call MarshEvolution_Survival.Select 0/0", "call MarshEvolution_Survival.Evolve");
		Restart();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "saveGame.zharrt")));
		Assert.True(SaveLoadHandler.instance.data.MarshSurvivalTalents[0]);
		Do("open EvolutionScreen");
		Assert.Equal("1", Active<EvolutionScreen>().MarshSurvival.text);
	}

	/// <summary>
	/// A race's next talent costs Data.cost[talents owned across its three trees], and its level counts all three.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "1")]
	[InlineData(1, 8, "8")]
	[InlineData(2, 17, "21")]
	[InlineData(3, 30, "89")]
	[InlineData(4, 53, "375")]
	public void TalentCostAndLevelFollowTheTalentsOwnedInAllThreeTrees(int race, int owned, string cost)
	{
		// Screen type and field names use "Giant" for race 1, while the Data fields use "Giants".
		string screenRace = race == 1 ? "Giant" : races[race];
		// Talent i goes to tree i % 3 at index i / 3, so 8 owned gives Attack 0 to 2,
		// Fortification 0 to 2 and Survival 0 to 1, and the level shows 8.
		for (int i = 0; i < owned; i++)
			((List<bool>)typeof(Data).GetField(races[race] + trees[i % 3] + "Talents").GetValue(SaveLoadHandler.instance.data))[i / 3] = true;
		Do("open EvolutionScreen");
		// The level label is found by reflection, for example GiantLevel.
		Assert.Equal(owned.ToString(), ((Text)typeof(EvolutionScreen).GetField(screenRace + "Level").GetValue(Host.Named("EvolutionScreen").GetComponent<EvolutionScreen>())).text);
		string tree = screenRace + "Evolution_Survival";
		// The Survival tree of the race is opened and the cost of talent 17 is shown; the tree
		// type is looked up by name in the game's assembly.
		Do("open " + tree, "call " + tree + ".ShowCost 17");
		Type type = typeof(Data).Assembly.GetType(tree);
		List<GameObject> labels = (List<GameObject>)type.GetField("CostLabels").GetValue(Host.Named(tree).GetComponent(type));
		Assert.Equal(cost, labels[17].GetComponentInChildren<Text>().text);
	}

	/// <summary>
	/// 1.5^10 is about 57.67, floored to 57, and 250 * 57 = 14250; the n0 format adds the current
	/// culture's digit grouping.
	/// </summary>
	[Theory]
	[InlineData(10, 14250)]
	public void UpgradeCostIs250TimesTheFlooredPowerOfOneAndAHalf(int level, int cost)
	{
		PlayerPrefs.SetInt("ExtraLives", level);
		PlayerPrefs.SetInt("ExtraGold", level);
		Do("open LivesGoldUpgrades", "call LivesGoldUpgrades.UpgradeLives", "call LivesGoldUpgrades.UpgradeGold");
		Assert.Equal(string.Format("{0:n0}", cost), Active<LivesGoldUpgrades>().upgradeLivesDialogCost.text);
		Assert.Equal(string.Format("{0:n0}", cost), Active<LivesGoldUpgrades>().upgradeGoldDialogCost.text);
	}
}
