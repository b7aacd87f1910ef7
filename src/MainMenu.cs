/*
 * Runs the main menu: it cycles crossfading background images, sets up a first-run save, and
 * prepares one of three match types. Brawl and QuickMatch pick a random map index from 0 to 8 and
 * seed the computer player's strategy. RankedGame fills three opponent slots, and
 * SelectPlayerForRanked then fixes the chosen opponent and calls InitiateGame.RankedStart. League
 * and sub-rank labels come from a player's points as a fraction of the highest known points.
 * ShowMapIntro, PlayMapMusic and Brawl share one index-to-map order, and the static mapIndex set
 * by RankedGame is read later by SelectPlayerForRanked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awoken menu.
	/// </summary>
	public static MainMenu instance;

	public Transform Land;

	public GameObject newPlayerSelectRace;

	public List<GameObject> backgrounds;

	/// <summary>
	/// Index of the background that is shown or fading out; FadeIn hands its own index over here
	/// once its image is fully opaque.
	/// </summary>
	private int indexFadeOut;

	/// <summary>
	/// Index of the background fading in; ChangeBackground always picks one that differs from
	/// indexFadeOut.
	/// </summary>
	private int indexFadeIn;

	public GameObject tutorial;

	public GameObject MapIntro;

	public GameObject AncientRuins;

	public GameObject MoltenCore;

	public GameObject SaharaDesert;

	public GameObject blackheartsPearl;

	public GameObject Graveyard;

	public GameObject LostCityOfAtlantis;

	public GameObject CanyonsOfTime;

	public GameObject MechazoneCity;

	public GameObject Goldenvale;

	/// <summary>
	/// Random.Range with ints excludes the maximum, so Range(0, mapCount) gives 0–8, matching the
	/// nine branches in Brawl, ShowMapIntro and PlayMapMusic.
	/// </summary>
	private int mapCount = 9;

	/// <summary>
	/// Static, so the map picked in RankedGame or QuickMatch is still there when
	/// SelectPlayerForRanked plays its music.
	/// </summary>
	public static int mapIndex;

	private int index;

	public GameObject RankedWindows;

	public Text RankedEnemyName;

	public Text RankedEnemyRank;

	public GameObject RankedEnemy_WoodIcon;

	public GameObject RankedEnemy_IronIcon;

	public GameObject RankedEnemy_GoldIcon;

	public GameObject RankedEnemy_PlatinumIcon;

	public GameObject RankedEnemy_DiamondIcon;

	public GameObject RankedEnemy_MasterIcon;

	public Text RankedPlayerName;

	public Text RankedPlayerRank;

	public GameObject RankedPlayer_WoodIcon;

	public GameObject RankedPlayer_IronIcon;

	public GameObject RankedPlayer_GoldIcon;

	public GameObject RankedPlayer_PlatinumIcon;

	public GameObject RankedPlayer_DiamondIcon;

	public GameObject RankedPlayer_MasterIcon;

	public GameObject RankedEnemyPlayerSelectionWindow;

	public Text RankedEnemyPlayer_Easy_Name;

	public Text RankedEnemyPlayer_Medium_Name;

	public Text RankedEnemyPlayer_Hard_Name;

	public Text RankedEnemyPlayer_Easy_RankLabel;

	public Text RankedEnemyPlayer_Medium_RankLabel;

	public Text RankedEnemyPlayer_Hard_RankLabel;

	/// <summary>
	/// Indexed by league (0–6) in RankedGame, so each of these lists needs at least seven entries.
	/// </summary>
	public List<GameObject> RankedPlayerEasySprite;

	public List<GameObject> RankedPlayerMediumSprite;

	public List<GameObject> RankedPlayerHardSprite;

	public MainMenu.RankedPlayer easyOpponent;

	public MainMenu.RankedPlayer mediumOpponent;

	public MainMenu.RankedPlayer hardOpponent;

	public MainMenu.RankedPlayer ChosenOpponent;

	/// <summary>
	/// 0 is easy, 1 medium and 2 hard; any other value leaves ChosenOpponent unchanged and yields 0
	/// opponent points.
	/// </summary>
	public int RankedPlayerSelectionIndex;

	public GameObject EasyPlayerIsGrandMaster;

	public GameObject NormalPlayerIsGrandMaster;

	public GameObject HardPlayerIsGrandMaster;

	/// <summary>
	/// Indexed by GetLeague's result; the last two leagues have no numbered sub-rank, and
	/// RankedGame detects Grandmaster by the substring "Grand".
	/// </summary>
	public static string[] leagues = new string[]
	{
		"Wood",
		"Iron",
		"Gold",
		"Platinum",
		"Diamond",
		"Master",
		"Grandmaster"
	};

	private void Awake()
	{
		MainMenu.instance = this;
	}

	public void SendPlayerToServer()
	{
	}

	private void DoneSavingBot(bool err, string data, long responseCode)
	{
	}

	/// <summary>
	/// Maps the selection index to that opponent's points; an index outside 0–2 yields 0, and the
	/// selected opponent must be non-null.
	/// </summary>
	private int GetSelectedOpponentRankPoints()
	{
		int opponentPoints = 0;
		if (this.RankedPlayerSelectionIndex == 0)
		{
			opponentPoints = this.easyOpponent.RankPoints;
		}
		if (this.RankedPlayerSelectionIndex == 1)
		{
			opponentPoints = this.mediumOpponent.RankPoints;
		}
		if (this.RankedPlayerSelectionIndex == 2)
		{
			opponentPoints = this.hardOpponent.RankPoints;
		}
		return opponentPoints;
	}

	/// <summary>
	/// Uses the win formula clamped to 1–66 and then shifted by −70, so the result is −69 to −4,
	/// and the loss is largest against weaker opponents. Example: opponent 1000 and player 1200
	/// give (1000+300−1200)/10 = 10, so −60; opponent 500 gives −40, clamped to 1, so −69.
	/// </summary>
	internal int GetRankPointsLost()
	{
		int playerPoints = PlayerPrefs.GetInt("RankPoints");
		int opponentPoints = this.GetSelectedOpponentRankPoints();
		// The division is integer and truncates toward zero before the float clamp.
		return (int)Mathf.Clamp((float)((opponentPoints + 300 - playerPoints) / 10), 1f, 66f) - 70;
	}

	/// <summary>
	/// Gains one point per 10 that the opponent's points plus 300 exceed the player's, clamped to
	/// 2–70. Example: opponent 1000 and player 1200 give 10; opponent 2000 gives 110, clamped to
	/// 70.
	/// </summary>
	internal int GetRankPointsWon()
	{
		int playerPoints = PlayerPrefs.GetInt("RankPoints");
		int opponentPoints = this.GetSelectedOpponentRankPoints();
		return (int)Mathf.Clamp((float)((opponentPoints + 300 - playerPoints) / 10), 2f, 70f);
	}

	/// <summary>
	/// Runs after RankedGame has filled the three opponents. It fills both sides' names, league
	/// labels and icons, plays the music for the map already stored in mapIndex, and then hands
	/// over to InitiateGame.
	/// </summary>
	public void SelectPlayerForRanked(int index)
	{
		this.RankedPlayerSelectionIndex = index;
		if (this.RankedPlayerSelectionIndex == 0)
		{
			this.ChosenOpponent = this.easyOpponent;
		}
		if (this.RankedPlayerSelectionIndex == 1)
		{
			this.ChosenOpponent = this.mediumOpponent;
		}
		if (this.RankedPlayerSelectionIndex == 2)
		{
			this.ChosenOpponent = this.hardOpponent;
		}
		// The opponent's Data goes to the computer player before the match starts.
		ComputerPlayer.Talents = this.ChosenOpponent.talents;
		this.RankedEnemyName.text = this.ChosenOpponent.PlayerName;
		int enemyLeague = this.GetLeague(this.ChosenOpponent.RankPoints);
		string enemyRank = this.GetLeagueRank(this.ChosenOpponent.RankPoints);
		this.RankedEnemyRank.text = MainMenu.leagues[enemyLeague] + " " + enemyRank;
		this.RankedEnemy_WoodIcon.SetActive(enemyLeague == 0);
		this.RankedEnemy_IronIcon.SetActive(enemyLeague == 1);
		this.RankedEnemy_GoldIcon.SetActive(enemyLeague == 2);
		this.RankedEnemy_PlatinumIcon.SetActive(enemyLeague == 3);
		this.RankedEnemy_DiamondIcon.SetActive(enemyLeague == 4);
		// Master and Grandmaster share one icon; their label is the league name followed by an
		// empty sub-rank.
		this.RankedEnemy_MasterIcon.SetActive(enemyLeague == 5 || enemyLeague == 6);
		this.RankedPlayerName.text = PlayerPrefs.GetString("PlayerName");
		int playerLeague = this.GetLeague(PlayerPrefs.GetInt("RankPoints"));
		string playerRank = this.GetLeagueRank(PlayerPrefs.GetInt("RankPoints"));
		this.RankedPlayerRank.text = MainMenu.leagues[playerLeague] + " " + playerRank;
		this.RankedPlayer_WoodIcon.SetActive(playerLeague == 0);
		this.RankedPlayer_IronIcon.SetActive(playerLeague == 1);
		this.RankedPlayer_GoldIcon.SetActive(playerLeague == 2);
		this.RankedPlayer_PlatinumIcon.SetActive(playerLeague == 3);
		this.RankedPlayer_DiamondIcon.SetActive(playerLeague == 4);
		this.RankedPlayer_MasterIcon.SetActive(playerLeague == 5 || playerLeague == 6);
		this.PlayMapMusic(MainMenu.mapIndex);
		InitiateGame.ranked = true;
		InitiateGame.instance.RankedStart();
	}

	/// <summary>
	/// Prepares the ranked lobby. It hides every league sprite and Grandmaster badge, shows one
	/// sprite per opponent by league, fills the names and labels, rolls the computer strategy, and
	/// picks a random map to introduce. All three opponents must already be assigned.
	/// </summary>
	public void RankedGame()
	{
		this.EasyPlayerIsGrandMaster.SetActive(false);
		this.NormalPlayerIsGrandMaster.SetActive(false);
		this.HardPlayerIsGrandMaster.SetActive(false);
		this.Land.position += Vector3.right * 10000f;
		InitiateGame.instance.HideAll();
		this.MapIntro.SetActive(true);
		for (int i = 0; i < this.RankedPlayerEasySprite.Count; i++)
		{
			this.RankedPlayerEasySprite[i].SetActive(false);
		}
		for (int j = 0; j < this.RankedPlayerMediumSprite.Count; j++)
		{
			this.RankedPlayerMediumSprite[j].SetActive(false);
		}
		for (int k = 0; k < this.RankedPlayerHardSprite.Count; k++)
		{
			this.RankedPlayerHardSprite[k].SetActive(false);
		}
		int easyLeague = this.GetLeague(this.easyOpponent.RankPoints);
		int mediumLeague = this.GetLeague(this.mediumOpponent.RankPoints);
		int hardLeague = this.GetLeague(this.hardOpponent.RankPoints);
		this.RankedPlayerEasySprite[easyLeague].SetActive(true);
		this.RankedPlayerMediumSprite[mediumLeague].SetActive(true);
		this.RankedPlayerHardSprite[hardLeague].SetActive(true);
		this.RankedEnemyPlayer_Easy_RankLabel.text = MainMenu.leagues[easyLeague] + " " + this.GetLeagueRank(this.easyOpponent.RankPoints);
		this.RankedEnemyPlayer_Medium_RankLabel.text = MainMenu.leagues[mediumLeague] + " " + this.GetLeagueRank(this.mediumOpponent.RankPoints);
		this.RankedEnemyPlayer_Hard_RankLabel.text = MainMenu.leagues[hardLeague] + " " + this.GetLeagueRank(this.hardOpponent.RankPoints);
		this.RankedEnemyPlayer_Easy_Name.text = this.easyOpponent.PlayerName;
		this.RankedEnemyPlayer_Medium_Name.text = this.mediumOpponent.PlayerName;
		this.RankedEnemyPlayer_Hard_Name.text = this.hardOpponent.PlayerName;
		this.RankedEnemyPlayerSelectionWindow.SetActive(true);
		// Only leagues[6] contains "Grand", so this branch marks Grandmaster opponents.
		if (this.RankedEnemyPlayer_Easy_RankLabel.text.Contains("Grand"))
		{
			this.EasyPlayerIsGrandMaster.SetActive(true);
		}
		if (this.RankedEnemyPlayer_Medium_RankLabel.text.Contains("Grand"))
		{
			this.NormalPlayerIsGrandMaster.SetActive(true);
		}
		if (this.RankedEnemyPlayer_Hard_RankLabel.text.Contains("Grand"))
		{
			this.HardPlayerIsGrandMaster.SetActive(true);
		}
		InitiateGame.instance.currencyHolder.SetActive(false);
		// These give 4–9, 10–11, 12–13 and 14–19, because the upper bound is excluded.
		ComputerPlayer.strategy[0] = UnityEngine.Random.Range(4, 10);
		ComputerPlayer.strategy[1] = UnityEngine.Random.Range(10, 12);
		ComputerPlayer.strategy[2] = UnityEngine.Random.Range(12, 14);
		ComputerPlayer.strategy[3] = UnityEngine.Random.Range(14, 20);
		InitiateGame.instance.ExitButton.SetActive(false);
		int map = UnityEngine.Random.Range(0, this.mapCount);
		MainMenu.mapIndex = map;
		this.ShowMapIntro(map);
		this.RankedWindows.SetActive(true);
	}

	/// <summary>
	/// Splits each league below Master into five sub-ranks, 5 at the bottom of the band and 1 at
	/// the top. The bands repeat GetLeague's, and each step is the band width divided by five.
	/// Example: ratio 0.72 lies in 0.6–0.85; it exceeds 0.65 and 0.70 but not 0.75, so the rank is
	/// 3.
	/// </summary>
	public string GetLeagueRank(int Rankpoints)
	{
		if (this.GetLeague(Rankpoints) == 6)
		{
			return string.Empty;
		}
		if (this.GetLeague(Rankpoints) == 5)
		{
			return string.Empty;
		}
		float ratio = this.GetRankRatio(Rankpoints);
		if (ratio > 0.85)
		{
			return MainMenu.RankWithinLeague(ratio, 0.85f, 0.017999995f);
		}
		if (ratio > 0.6)
		{
			return MainMenu.RankWithinLeague(ratio, 0.6f, 0.05f);
		}
		if (ratio > 0.35)
		{
			return MainMenu.RankWithinLeague(ratio, 0.35f, 0.050000004f);
		}
		if (ratio > 0.15)
		{
			return MainMenu.RankWithinLeague(ratio, 0.15f, 0.04f);
		}
		if (ratio >= 0f)
		{
			return MainMenu.RankWithinLeague(ratio, 0f, 0.030000001f);
		}
		// Reached for a negative ratio or for NaN, which fails every comparison above.
		return "5";
	}

	/// <summary>
	/// Counts the thresholds lowerBound+step, lowerBound+2·step and so on, up to just below 1, that
	/// the ratio exceeds, subtracting each from 5; Mathf.Max keeps the result at least 1.
	/// </summary>
	private static string RankWithinLeague(float ratio, float lowerBound, float step)
	{
		int rank = 5;
		for (float threshold = lowerBound + step; threshold < 1f; threshold += step)
		{
			if (ratio > threshold)
			{
				rank--;
			}
		}
		return Mathf.Max(rank, 1).ToString();
	}

	/// <summary>
	/// Divides by the larger of the opponents' highest points and the player's own points, so the
	/// top player sits at ratio 1. If this maximum and rankPoints are both 0, the float division
	/// gives NaN, which GetLeague maps to league 0.
	/// </summary>
	private float GetRankRatio(int rankPoints)
	{
		int highest = Mathf.Max(RankedScreen.instance.opponents.highestPoints, PlayerPrefs.GetInt("RankPoints"));
		return (float)rankPoints / highest;
	}

	/// <summary>
	/// Above 0.98 is Grandmaster (6) and above 0.94 is Master (5); the thresholds 0.85, 0.6, 0.35
	/// and 0.15 give leagues 4 down to 1. Example: highest 2000 and 1900 points give 0.95, so
	/// league 5.
	/// </summary>
	public int GetLeague(int rankPoints)
	{
		float ratio = this.GetRankRatio(rankPoints);
		if (ratio > 0.98)
		{
			return 6;
		}
		if (ratio > 0.94)
		{
			return 5;
		}
		if (ratio > 0.85)
		{
			return 4;
		}
		if (ratio > 0.6)
		{
			return 3;
		}
		if (ratio > 0.35)
		{
			return 2;
		}
		if (ratio > 0.15)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Starts an unranked match at once, with no map intro. It clears the ranked opponents, sets
	/// both race indexes to −1, takes the bets, rolls starting resources, lives and strategy, and
	/// then calls the InitiateGame start method for the chosen map.
	/// </summary>
	public void Brawl()
	{
		this.Land.position += Vector3.right * 10000f;
		InitiateGame.ranked = false;
		this.easyOpponent = null;
		this.mediumOpponent = null;
		this.hardOpponent = null;
		this.ChosenOpponent = null;
		ComputerPlayer.raceIndex = -1;
		GameEngine.playerRaceIndex = -1;
		// The amounts are negated so the bets are taken from the player's gems and gold.
		Currency.instance.ChangeGems(-BetWindow.GemBet);
		Currency.instance.ChangeGold(-BetWindow.GoldBet);
		GameEngine.playerIncome = 6;
		// ExtraGold acts as a percentage bonus in integer math; for example, 10 gives 300*110/100
		// = 330.
		GameEngine.playerGold = 300 * (100 + PlayerPrefs.GetInt("ExtraGold")) / 100;
		// Range(0, 6) gives 0–5, so income is 5–10, starting gold is 260–334 and buildingsBuilt is
		// 0–1.
		ComputerPlayer.income = 5 + UnityEngine.Random.Range(0, 6);
		ComputerPlayer.gold = 260 + UnityEngine.Random.Range(0, 75);
		ComputerPlayer.buildingsBuilt = UnityEngine.Random.Range(0, 2);
		InitiateGame.instance.livesPlayer.GetComponentInChildren<Text>().text = (40 + PlayerPrefs.GetInt("ExtraLives")).ToString();
		// Enemy lives are 40–49.
		InitiateGame.instance.livesEnemy.GetComponentInChildren<Text>().text = (40 + UnityEngine.Random.Range(0, 10)).ToString();
		int map = UnityEngine.Random.Range(0, this.mapCount);
		// The very first game is forced onto map 3, and setting the flag makes later games random.
		if (PlayerPrefs.GetInt("FirstGame") == 0)
		{
			PlayerPrefs.SetInt("FirstGame", 1);
			map = 3;
		}
		MainMenu.mapIndex = map;
		ComputerPlayer.strategy[0] = UnityEngine.Random.Range(0, 10);
		ComputerPlayer.strategy[1] = UnityEngine.Random.Range(2, 13);
		ComputerPlayer.strategy[2] = UnityEngine.Random.Range(5, 16);
		ComputerPlayer.strategy[3] = UnityEngine.Random.Range(7, 19);
		this.PlayMapMusic(map);
		// The index order must match ShowMapIntro and PlayMapMusic; an index outside 0–8 starts no
		// map.
		if (map == 2)
		{
			InitiateGame.instance.StartSaharaDesert();
		}
		else if (map == 1)
		{
			InitiateGame.instance.StartMoltenCore();
		}
		else if (map == 3)
		{
			InitiateGame.instance.StartBlackheartsPearl();
		}
		else if (map == 0)
		{
			InitiateGame.instance.StartAncientRuins();
		}
		else if (map == 4)
		{
			InitiateGame.instance.StartGraveyard();
		}
		else if (map == 5)
		{
			InitiateGame.instance.StartLostCityOfAtlantis();
		}
		else if (map == 6)
		{
			InitiateGame.instance.StartCanyonsOfTime();
		}
		else if (map == 7)
		{
			InitiateGame.instance.StartMechazoneCity();
		}
		else if (map == 8)
		{
			InitiateGame.instance.StartGoldenvale();
		}
	}

	/// <summary>
	/// Works like Brawl but only shows the map intro and plays the music, with the exit button
	/// visible. It uses RankedGame's narrower strategy ranges and leaves bets and resources
	/// untouched.
	/// </summary>
	public void QuickMatch()
	{
		this.Land.position += Vector3.right * 10000f;
		InitiateGame.ranked = false;
		this.easyOpponent = null;
		this.mediumOpponent = null;
		this.hardOpponent = null;
		this.ChosenOpponent = null;
		InitiateGame.instance.ExitButton.SetActive(true);
		this.MapIntro.SetActive(true);
		InitiateGame.instance.currencyHolder.SetActive(false);
		ComputerPlayer.strategy[0] = UnityEngine.Random.Range(4, 10);
		ComputerPlayer.strategy[1] = UnityEngine.Random.Range(10, 12);
		ComputerPlayer.strategy[2] = UnityEngine.Random.Range(12, 14);
		ComputerPlayer.strategy[3] = UnityEngine.Random.Range(14, 20);
		int map = UnityEngine.Random.Range(0, this.mapCount);
		if (PlayerPrefs.GetInt("FirstGame") == 0)
		{
			PlayerPrefs.SetInt("FirstGame", 1);
			map = 3;
		}
		MainMenu.mapIndex = map;
		this.ShowMapIntro(map);
		this.PlayMapMusic(map);
	}

	/// <summary>
	/// Activates the intro object for the index; nothing here deactivates the others.
	/// </summary>
	private void ShowMapIntro(int map)
	{
		if (map == 2)
		{
			this.SaharaDesert.SetActive(true);
		}
		else if (map == 1)
		{
			this.MoltenCore.SetActive(true);
		}
		else if (map == 3)
		{
			this.blackheartsPearl.SetActive(true);
		}
		else if (map == 0)
		{
			this.AncientRuins.SetActive(true);
		}
		else if (map == 4)
		{
			this.Graveyard.SetActive(true);
		}
		else if (map == 5)
		{
			this.LostCityOfAtlantis.SetActive(true);
		}
		else if (map == 6)
		{
			this.CanyonsOfTime.SetActive(true);
		}
		else if (map == 7)
		{
			this.MechazoneCity.SetActive(true);
		}
		else if (map == 8)
		{
			this.Goldenvale.SetActive(true);
		}
	}

	private void PlayMapMusic(int map)
	{
		if (map == 2)
		{
			Music.instance.SetMusic_SaharaDesert();
		}
		else if (map == 1)
		{
			Music.instance.SetMusic_MoltenCore();
		}
		else if (map == 3)
		{
			Music.instance.SetMusic_BlackHeartsPearl();
		}
		else if (map == 0)
		{
			Music.instance.SetMusic_AncientRuins();
		}
		else if (map == 4)
		{
			Music.instance.SetMusic_Graveyard();
		}
		else if (map == 5)
		{
			Music.instance.SetMusic_LostCityOfAtlantis();
		}
		else if (map == 6)
		{
			Music.instance.SetMusic_CanyonsOfTime();
		}
		else if (map == 7)
		{
			Music.instance.SetMusic_MechazoneCity();
		}
		else if (map == 8)
		{
			Music.instance.SetMusic_Goldenvale();
		}
	}

	/// <summary>
	/// Cancels the pending background Invoke chain; OnEnable starts a new one.
	/// </summary>
	private void OnDisable()
	{
		base.CancelInvoke();
	}

	/// <summary>
	/// When NewPlayer is 0, it runs first-run setup: a random name from Player10 to Player9999, a
	/// fresh save, 100 gold, 3 gems and the race picker. It then shows one random background and
	/// starts the crossfade cycle after 4 seconds.
	/// </summary>
	private void OnEnable()
	{
		Music.instance.SetMusic_MainTheme();
		if (PlayerPrefs.GetInt("NewPlayer") == 0)
		{
			PlayerPrefs.SetString("PlayerName", "Player" + UnityEngine.Random.Range(10, 10000));
			SaveLoad.SaveData(new Data());
			Currency.gold = 100;
			PlayerPrefs.SetInt("Gold", 100);
			PlayerPrefs.SetInt("Gems", 3);
			Currency.gems = 3;
			this.newPlayerSelectRace.SetActive(true);
		}
		for (int i = 0; i < this.backgrounds.Count; i++)
		{
			this.backgrounds[i].SetActive(false);
		}
		// Random.value can be 1, so scaling by 0.99 keeps the cast below Count; with 5 backgrounds
		// the maximum is 4.95, which gives index 4. At least one background is required.
		this.indexFadeOut = (int)(UnityEngine.Random.value * 0.99f * this.backgrounds.Count);
		this.backgrounds[this.indexFadeOut].SetActive(true);
		base.Invoke("ChangeBackground", 4f);
	}

	/// <summary>
	/// Starts both fades on the next Invoke tick; the new image begins fully transparent.
	/// </summary>
	public void ChangeBackground()
	{
		base.Invoke("FadeOut", 0f);
		this.indexFadeIn = (int)(UnityEngine.Random.value * 0.99f * this.backgrounds.Count);
		// Rerolls until the index differs, so with only one background this loop never exits.
		while (this.indexFadeIn == this.indexFadeOut)
		{
			this.indexFadeIn = (int)(UnityEngine.Random.value * 0.99f * this.backgrounds.Count);
		}
		this.backgrounds[this.indexFadeIn].SetActive(true);
		this.backgrounds[this.indexFadeIn].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		base.Invoke("FadeIn", 0f);
	}

	/// <summary>
	/// Lowers alpha by 0.02 every 0.05 s until it is at most 0.05, then deactivates the image; from
	/// full opacity this takes 48 steps, about 2.4 s.
	/// </summary>
	public void FadeOut()
	{
		Image image = this.backgrounds[this.indexFadeOut].GetComponent<Image>();
		if (image.color.a > 0.05f)
		{
			image.color = new Color(1f, 1f, 1f, image.color.a - 0.02f);
			base.Invoke("FadeOut", 0.05f);
		}
		else
		{
			this.backgrounds[this.indexFadeOut].SetActive(false);
		}
	}

	/// <summary>
	/// Raises alpha by 0.015 every 0.05 s; from 0 this takes about 67 steps, roughly 3.35 s, so the
	/// old image is gone first. Once opaque, the new image becomes the one to fade out, and the
	/// next change is scheduled 5 s later.
	/// </summary>
	public void FadeIn()
	{
		Image image = this.backgrounds[this.indexFadeIn].GetComponent<Image>();
		if (image.color.a < 1f)
		{
			image.color = new Color(1f, 1f, 1f, image.color.a + 0.015f);
			base.Invoke("FadeIn", 0.05f);
		}
		else
		{
			this.indexFadeOut = this.indexFadeIn;
			base.Invoke("ChangeBackground", 5f);
		}
	}

	/// <summary>
	/// Ranked opponent record; its talents are passed to ComputerPlayer when it is selected.
	/// </summary>
	public class RankedPlayer
	{
		public RankedPlayer(string pName)
		{
			this.PlayerName = pName;
		}

		/// <summary>
		/// Delegates to talents, which must be set.
		/// </summary>
		public int GetRaceIndex()
		{
			return this.talents.GetBestRace();
		}

		public string email;

		public string PlayerName;

		public int RankPoints;

		public Data talents;

		public int extraLives;

		public int extraGold;

		public int skilledWins;

		public int skilledLosses;
	}
}
