/*
 * Sets up and starts a match when the menu hands over to the battlefield. Each per-map Start
 * method calls StartMatch with its map index and that map's objective object. RankedStart first
 * takes the chosen opponent from MainMenu, saves the ranked keys, sets both lives labels and the
 * starting gold, and then picks one of those Start methods by MainMenu.mapIndex. StartMatch sets
 * up the computer side for unranked games, resets the per-match stats and building lists, and
 * swaps the menu for the chosen map. Only after that does it activate the game engine, unit engine
 * and computer player objects. HideAll undoes the visible part on the way back to the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitiateGame : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the InitiateGame that woke last is the one other scripts reach.
	/// </summary>
	public static InitiateGame instance;

	/// <summary>
	/// When true, StartMatch leaves the races, gold, income, lives and talents as they are, and
	/// RankedStart sets the lives and the computer's race before it calls StartMatch.
	/// </summary>
	public static bool ranked;

	// 0 Recruit, 1 Normal, 2 Veteran, 3 Elite.
	public static int Difficulty;

	public GameObject currencyHolder;
	public GameObject ExitButton;
	public GameObject livesPlayer;
	public GameObject livesEnemy;

	public GameObject Battlefield;

	// One per map, in MainMenu's map order 0 to 8.
	public List<GameObject> Maps;

	public GameObject Objective_AncientRuins;
	public GameObject Objective_MoltenCore;
	public GameObject Objective_SaharaDesert;
	public GameObject Objective_BlackheartsPearl;
	public GameObject Objective_LostCityOfAtlantis;
	public GameObject Objective_CanyonsOfTime;
	public GameObject Objective_MechazoneCity;
	public GameObject Objective_Goldenvale;

	public GameObject MapIntro;
	public GameObject Intro_AncientRuins;
	public GameObject Intro_MoltenCore;
	public GameObject Intro_SaharaDesert;
	public GameObject Intro_BlackheartsPearl;
	public GameObject Intro_Graveyard;
	public GameObject Intro_LostCityOfAtlantis;
	public GameObject Intro_CanyonsOfTime;
	public GameObject Intro_MechazoneCity;
	public GameObject Intro_Goldenvale;
	public GameObject RankedWindows;

	public GameObject StartingGold;

	public GameObject gameEngine;
	public GameObject unitEngine;
	public GameObject computerPlayer;

	void Awake()
	{
		instance = this;
	}

	public void SetDifficulty(int d)
	{
		Difficulty = d;
	}

	/// <summary>
	/// The enemy's lives are kept only as the label text, so this parses it, and int.Parse throws
	/// if the text is not an integer.
	/// </summary>
	public int EnemyLives()
	{
		return int.Parse(livesEnemy.GetComponentInChildren<Text>().text);
	}

	public void StartAncientRuins()
	{
		StartMatch(0, Objective_AncientRuins);
	}

	public void StartMoltenCore()
	{
		StartMatch(1, Objective_MoltenCore);
	}

	public void StartSaharaDesert()
	{
		StartMatch(2, Objective_SaharaDesert);
	}

	public void StartBlackheartsPearl()
	{
		StartMatch(3, Objective_BlackheartsPearl);
	}

	public void StartGraveyard()
	{
		// Graveyard has no objective object, so StartMatch gets null and turns no objective on.
		StartMatch(4, null);
	}

	public void StartLostCityOfAtlantis()
	{
		StartMatch(5, Objective_LostCityOfAtlantis);
	}

	public void StartCanyonsOfTime()
	{
		StartMatch(6, Objective_CanyonsOfTime);
	}

	public void StartMechazoneCity()
	{
		StartMatch(7, Objective_MechazoneCity);
	}

	public void StartGoldenvale()
	{
		StartMatch(8, Objective_Goldenvale);
	}

	public void RankedStart()
	{
		MainMenu.RankedPlayer opponent = MainMenu.instance.ChosenOpponent;

		// Set before StartMatch, which uses it for MapStrengthWeakness and, because the game is
		// ranked, does not overwrite it.
		ComputerPlayer.raceIndex = opponent.GetRaceIndex();

		// Saved before the match starts: both sides' races, the rank points at stake and the
		// opponent's email.
		PlayerPrefs.SetInt("AttackerRaceIndex", GameEngine.playerRaceIndex);
		PlayerPrefs.SetInt("DefenderRaceIndex", ComputerPlayer.raceIndex);
		PlayerPrefs.SetInt("RankedPointsDelta", MainMenu.instance.GetRankPointsLost());
		PlayerPrefs.SetString("RankedOpponent", opponent.email);

		// Base 40 lives plus the ExtraLives upgrade, so ExtraLives 5 gives 45.
		livesPlayer.GetComponentInChildren<Text>().text = (40 + PlayerPrefs.GetInt("ExtraLives")).ToString();
		livesEnemy.GetComponentInChildren<Text>().text = (40 + opponent.extraLives).ToString();

		// Its OnEnable gives both sides their starting gold, before the computer's OnEnable adjusts it.
		StartingGold.SetActive(true);

		// A map index outside 0 to 8 matches no branch, so no match starts and the menu stays up.
		int map = MainMenu.mapIndex;

		if (map == 2)
		{
			StartSaharaDesert();
		}
		else if (map == 1)
		{
			StartMoltenCore();
		}
		else if (map == 3)
		{
			StartBlackheartsPearl();
		}
		else if (map == 0)
		{
			StartAncientRuins();
		}
		else if (map == 4)
		{
			StartGraveyard();
		}
		else if (map == 5)
		{
			StartLostCityOfAtlantis();
		}
		else if (map == 6)
		{
			StartCanyonsOfTime();
		}
		else if (map == 7)
		{
			StartMechazoneCity();
		}
		else if (map == 8)
		{
			StartGoldenvale();
		}
	}

	void StartMatch(int map, GameObject objective)
	{
		if (ranked == false)
		{
			if (GameEngine.playerRaceIndex == -1)
			{
				// Brawl: MainMenu.Brawl has set races, gold, income and lives.
				ComputerPlayer.raceIndex = -1;
				ComputerPlayer.Talents = new Data();
			}
			else
			{
				// Random.Range with ints excludes the maximum, so this gives one of the five
				// races, 0 to 4.
				ComputerPlayer.raceIndex = Random.Range(0, 5);

				GameEngine.playerIncome = 6;
				// Integer percent bonus, multiplied before dividing: ExtraGold 10 gives 300 * 110
				// / 100 = 330.
				GameEngine.playerGold = 300 * (100 + PlayerPrefs.GetInt("ExtraGold")) / 100;

				// Veteran (2) gives income 6 to 11 and gold 320 to 394.
				ComputerPlayer.income = 4 + Difficulty + Random.Range(0, 6);
				ComputerPlayer.gold = 200 + (Difficulty * 60) + Random.Range(0, 75);

				livesPlayer.GetComponentInChildren<Text>().text = (40 + PlayerPrefs.GetInt("ExtraLives")).ToString();
				// Enemy lives are 35 + 5 per difficulty plus 0 to 9, so Elite gives 50 to 59.
				livesEnemy.GetComponentInChildren<Text>().text = (35 + (Difficulty * 5) + Random.Range(0, 10)).ToString();

				ComputerPlayer.Talents = new Data();
				// Passes 5 + 10 per difficulty level, which is 5 on Recruit and 35 on Elite.
				ComputerPlayer.Talents.CreateAI_Talents(ComputerPlayer.raceIndex, 5 + (Difficulty * 10));
			}
		}

		// These counters are changed for every match, ranked and brawl included.
		PlayerPrefs.SetInt("GamesTotal", PlayerPrefs.GetInt("GamesTotal") + 1);
		PlayerPrefs.SetInt("ReviewPromptNext", PlayerPrefs.GetInt("ReviewPromptNext") - 1);

		GameEngine.player_DamageDealt = 0;
		GameEngine.player_HealingDone = 0;
		GameEngine.player_CreaturesSummoned = 0;
		GameEngine.player_CreaturesKilled = 0;
		GameEngine.enemy_DamageDealt = 0;
		GameEngine.enemy_HealingDone = 0;
		GameEngine.enemy_CreaturesSummoned = 0;
		GameEngine.enemy_CreaturesKilled = 0;

		// New lists, so buildings from the previous match are not carried over.
		ConstructBuilding.PlayerBuildings = new List<SpawnCreature>();
		ConstructBuilding.EnemyBuildings = new List<SpawnCreature>();

		MainMenu.instance.gameObject.SetActive(false);
		HideIntros();
		currencyHolder.SetActive(false);

		Battlefield.SetActive(true);

		// Maps must hold one entry per map index. Only the entry at map stays active, and if the
		// list is shorter than 9, a high index shows no map.
		for (int i = 0; i < Maps.Count; i++)
		{
			Maps[i].SetActive(i == map);
		}

		// All objectives are turned off first, so at most the one passed in is visible.
		HideObjectives();

		if (objective != null)
		{
			objective.SetActive(true);
		}

		MapStrengthWeakness.instance.Display(GameEngine.playerRaceIndex, ComputerPlayer.raceIndex, map);

		// The engines are activated last, so their scripts start with the gold, lives, races and
		// lists already set above.
		gameEngine.SetActive(true);
		unitEngine.SetActive(true);
		computerPlayer.SetActive(true);
	}

	/// <summary>
	/// Leaves the engines and computer player active and does not turn MainMenu back on.
	/// </summary>
	public void HideAll()
	{
		Battlefield.SetActive(false);
		HideObjectives();
		HideIntros();
		StartingGold.SetActive(false);
		currencyHolder.SetActive(true);
	}

	void HideObjectives()
	{
		Objective_AncientRuins.SetActive(false);
		Objective_MoltenCore.SetActive(false);
		Objective_SaharaDesert.SetActive(false);
		Objective_BlackheartsPearl.SetActive(false);
		Objective_LostCityOfAtlantis.SetActive(false);
		Objective_CanyonsOfTime.SetActive(false);
		Objective_MechazoneCity.SetActive(false);
		Objective_Goldenvale.SetActive(false);
	}

	void HideIntros()
	{
		MapIntro.SetActive(false);
		Intro_AncientRuins.SetActive(false);
		Intro_MoltenCore.SetActive(false);
		Intro_SaharaDesert.SetActive(false);
		Intro_BlackheartsPearl.SetActive(false);
		Intro_Graveyard.SetActive(false);
		Intro_LostCityOfAtlantis.SetActive(false);
		Intro_CanyonsOfTime.SetActive(false);
		Intro_MechazoneCity.SetActive(false);
		Intro_Goldenvale.SetActive(false);
		RankedWindows.SetActive(false);
	}
}
