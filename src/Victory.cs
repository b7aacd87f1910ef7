/*
 * Closes out a won match: Show freezes units, shows the end dialog, records wins, pays rewards
 * and, for ranked games, reports the result and updates stored rank points. EndGame, scheduled
 * 3.25 s later by ShowDialog, clears units, spawners and coins from the scene and returns to the
 * main menu. Payouts go through the static ChangeGold and ChangeGems events, so a handler must be
 * subscribed before Show runs.
 */
using UnityEngine;

public class Victory : MonoBehaviour 
{
	public delegate void IntegerEvent(int x);
	public static event IntegerEvent ChangeGold;
	public static event IntegerEvent ChangeGems;
	public GameObject DefeatDialog;
	public static Victory instance;
	
	void Awake()
	{
		instance = this;
	}

	internal static void Show()
	{
		instance.PauseAllUnits();
		instance.ShowDialog();

		// Win keys use the same race-pair and map-race format as the game counters, for example
		// Wins2,3.
		int wins = PlayerPrefs.GetInt("Wins" + GameEngine.playerRaceIndex + ',' + ComputerPlayer.raceIndex);
		PlayerPrefs.SetInt("Wins" + GameEngine.playerRaceIndex + ',' + ComputerPlayer.raceIndex, wins + 1);

		int mapWins = PlayerPrefs.GetInt("MapWins" + MainMenu.mapIndex + ',' + GameEngine.playerRaceIndex);
		PlayerPrefs.SetInt("MapWins" + MainMenu.mapIndex + ',' + GameEngine.playerRaceIndex, mapWins + 1);

		if (InitiateGame.ranked == true)
		{
			// Tiers 0, 1 and 2 pay 3/75, 10/150 and 20/300 gems/gold; any other index pays
			// nothing.
			if (MainMenu.instance.RankedPlayerSelectionIndex == 0)
			{
				ChangeGems(3);
				ChangeGold(75);
				RewardDialog.instance.Display(3, 75);
			}
			
			if (MainMenu.instance.RankedPlayerSelectionIndex == 1)
			{
				ChangeGems(10);
				ChangeGold(150);
				RewardDialog.instance.Display(10, 150);
			}
			
			if (MainMenu.instance.RankedPlayerSelectionIndex == 2)
			{
				ChangeGems(20);
				ChangeGold(300);
				RewardDialog.instance.Display(20, 300);
			}
			
			int pointsWon = MainMenu.instance.GetRankPointsWon();
			RankedDialog.instance.Display(pointsWon);

			RankedGameResult result = new RankedGameResult();
			result.attackerDigest = System.Convert.FromBase64String(PlayerPrefs.GetString("PlayerDigest"));
			result.attackerEmail = PlayerPrefs.GetString("PlayerEmail");
			result.defenderEmail = MainMenu.instance.ChosenOpponent.email;
			result.pointDelta = pointsWon;
			result.attackerRaceIndex = PlayerPrefs.GetInt("AttackerRaceIndex");
			result.defenderRaceIndex = PlayerPrefs.GetInt("DefenderRaceIndex");

			// The result is sent as a coroutine on the instance; local rank points are updated
			// without waiting for the reply.
			instance.StartCoroutine(UserCom.SendRankedResult(result, SentRankedData));

			int rankPoints = PlayerPrefs.GetInt("RankPoints");
			rankPoints += result.pointDelta;

			// Rank points are floored at 0: 10 points with a delta of -25 store 0.
			if (rankPoints < 0)
			{
				rankPoints = 0;
			}	

			PlayerPrefs.SetInt("RankPoints", rankPoints);

			PlayerPrefs.SetString("RankedOpponent", string.Empty);
		}
		else 
		{
			// Race index -1 marks a bet game, which pays back twice each bet and skips the
			// difficulty reward.
			if (GameEngine.playerRaceIndex == -1)
			{
				int totalGems = BetWindow.GemBet * 2;
				int totalGold = BetWindow.GoldBet * 2;

				ChangeGold(totalGold);
				ChangeGems(totalGems);
				RewardDialog.instance.Display(totalGems, totalGold);
				return;
			}
			
			// Difficulty d pays d+1 gems, plus one more at 3, and (d+1)*25 gold: difficulty 0
			// gives 1 gem and 25 gold, difficulty 3 gives 5 gems and 100 gold.
			int gemAmount = InitiateGame.Difficulty + 1;

			if (InitiateGame.Difficulty == 3)
			{
				gemAmount++;
			}

			ChangeGold((InitiateGame.Difficulty + 1) * 25);
			ChangeGems(gemAmount);

			RewardDialog.instance.Display(gemAmount, (InitiateGame.Difficulty + 1) * 25);
		}
	}

	/// <summary>
	/// Only failed sends are logged, by status code.
	/// </summary>
	static void SentRankedData(bool err, string data, long code)
	{
		if (err == true)
		{
			Debug.Log(code);
		}
	}
	
	void ShowDialog()
	{
		DefeatDialog.SetActive(true);

		Invoke("EndGame", 3.25f);
	}
	
	public void EndGame()
	{
		EndgameStats.instance.Show(true);
		MainMenu.instance.gameObject.SetActive(true);
		DefeatDialog.SetActive(false);
		
		for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
		{
			if (UnitEngine.instance.PlayerUnits[i] == null)
			{
				continue;
			}
			
			Destroy(UnitEngine.instance.PlayerUnits[i].gameObject);
		}
		
		for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
		{
			if (UnitEngine.instance.EnemyUnits[i] == null)
			{
				continue;
			}
			
			Destroy(UnitEngine.instance.EnemyUnits[i].gameObject);
		}
		
		UnitEngine.instance.PlayerUnits.Clear();
		UnitEngine.instance.EnemyUnits.Clear();
		
		// FindObjectsOfType searches the scene, so spawners and coins not held in any list are
		// removed as well.
		SpawnCreature[] spawners = FindObjectsOfType<SpawnCreature>();
		
		for (int i = 0; i < spawners.Length; i++)
		{
			Destroy(spawners[i].gameObject);
		}
		
		CoinSingle[] coins = FindObjectsOfType<CoinSingle>();
		
		for (int i = 0; i < coins.Length; i++)
		{
			Destroy(coins[i].gameObject);
		}
		
		CoinPile[] piles = FindObjectsOfType<CoinPile>();
		
		for (int i = 0; i < piles.Length; i++)
		{
			Destroy(piles[i].gameObject);
		}
		
		InitiateGame.instance.HideAll();

		int totalGames = PlayerPrefs.GetInt("GamesTotal");

		// The extra prompt opens only once the stored GamesTotal value exceeds 4.
		if (totalGames > 4)
		{
			AskForReview.instance.OpenReview();
		}
	}
	
	/// <summary>
	/// A time scale of 0.001 leaves animations nearly still, and the empty catch keeps one failing
	/// unit from stopping the loop. Cancelling the repeated calls and deactivating the engine
	/// objects then halts movement, targeting and the computer player.
	/// </summary>
	void PauseAllUnits()
	{
		for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
		{
			if (UnitEngine.instance.PlayerUnits[i] == null)
			{
				continue;
			}
			
			if (UnitEngine.instance.PlayerUnits[i].animation == null)
			{
				continue;
			}
			
			try
			{
				UnitEngine.instance.PlayerUnits[i].animation.AnimationState.TimeScale = 0.001f;
			}
			catch
			{
				
			}
		}
		
		for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
		{
			if (UnitEngine.instance.EnemyUnits[i] == null)
			{
				continue;
			}
			
			if (UnitEngine.instance.EnemyUnits[i].animation == null)
			{
				continue;
			}
			
			try
			{
				UnitEngine.instance.EnemyUnits[i].animation.AnimationState.TimeScale = 0.001f;
			}
			catch
			{
				
			}
		}
		
		UnitEngine.instance.StopEverything();
		UnitEngine.instance.gameObject.SetActive(false);
		GameEngine.instance.gameObject.SetActive(false);
		ComputerPlayer.instance.gameObject.SetActive(false);
	}
}
