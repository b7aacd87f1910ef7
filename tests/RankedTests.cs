/*
 * Checks ranked play end to end: server accounts, password reset by mailed code, login, matches
 * against a chosen opponent and the results the server records. It also checks the formulas for
 * league titles and rank points, and the packing of talents to and from the server's user format.
 * Helpers create opponent accounts over HTTP and read the server's users.json and mail.log
 * straight from its data folder. They fill RankedScreen inputs with type commands before calling
 * its buttons through Do. Many commands are followed by a one-second wait so the server reply has
 * arrived before anything is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Ranked play against the game server stand-in and the rules it rests on. The server is shared by the whole run, so
/// each test signs up with its own email.
/// </summary>
public class RankedTests : Play
{
	/// <summary>
	/// A single client shared by every test.
	/// </summary>
	static readonly HttpClient http = new HttpClient();

	/// <summary>
	/// The local part is the GUID's 32 hex digits, so every call gives a new address.
	/// </summary>
	static string NewEmail() => Guid.NewGuid().ToString("N") + "@test.example";

	// Three other accounts, so the server has opponents to offer.
	static void Opponents()
	{
		// Each rival is serialized with JsonUtility and posted to /createUser, and
		// EnsureSuccessStatusCode throws on a non-success status so a failed setup fails here.
		for (int i = 0; i < 3; i++)
		{
			UserDataStruct user = new UserDataStruct { email = NewEmail(), name = "Rival" + i };
			user.SetPassword("rivalpassword");
			string json = JsonUtility.ToJson(user);
			http.PostAsync(Host.server.Url + "/createUser", new StringContent(json, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		}
	}

	/// <summary>
	/// users.json is read afresh on each call, and First throws if the email isn't there. Clone
	/// keeps the element valid after the using statement disposes the document.
	/// </summary>
	static JsonElement OnServer(string email)
	{
		using JsonDocument store = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.server.DataFolder, "users.json")));
		return store.RootElement.GetProperty("users").EnumerateArray().First(u => u.GetProperty("email").GetString() == email).Clone();
	}

	static JsonElement TopTen()
	{
		// Clone detaches the users array from the parsed document before it is returned.
		return JsonDocument.Parse(http.GetStringAsync(Host.server.Url + "/getTopTen").Result).RootElement.GetProperty("users").Clone();
	}

	static string MailedCode(string email)
	{
		// Uses the last log line that mentions the email, and takes its final six characters as
		// the code.
		string mail = File.ReadAllLines(Path.Combine(Host.server.DataFolder, "mail.log")).Last(l => l.Contains(email));
		return mail.Substring(mail.Length - 6);
	}

	static void SignUp(string email, string password)
	{
		// Fills email, password and confirmation, creates the account, and waits a second for the
		// server.
		Do("open RankedScreen", "type RankedScreen.emailInput " + email, "type RankedScreen.passInput " + password,
			"type RankedScreen.confirmPassInput " + password, "call RankedScreen.CreateUser", "wait 1");
	}

	// A new player with one race bought, signed up, then a ranked match against the medium opponent.
	static void StartRankedMatch(string email, int race)
	{
		// Opponents must exist before RankedGame lists them, and the race must be owned before the
		// match; opponent 1 is then chosen.
		Opponents();
		Do("call EvolutionScreen.BuyRace " + race, "call EvolutionScreen.ConfirmPurchase");
		SignUp(email, "longpassword");
		Do("close RankedScreen", "call MainMenu.RankedGame", "call MainMenu.SelectPlayerForRanked 1", "wait 1");
	}

	[Fact]
	public void SignsUpResetsThePasswordByTheMailedCodeAndLogsIn()
	{
		string email = NewEmail();
		Opponents();
		SignUp(email, "oldpassword");
		// Asks for a reset code to be mailed, and the code is read back from the mail log below.
		Do("type RankedScreen.newPassEmailInput " + email, "call RankedScreen.ForgotPassword", "wait 1");
		Do("type RankedScreen.newPassInput newpassword", "type RankedScreen.newConfirmPassInput newpassword",
			"type RankedScreen.verificationCode " + MailedCode(email), "call RankedScreen.SubmitPassReset", "wait 1",
			"type RankedScreen.emailInput " + email, "type RankedScreen.passInput newpassword", "call RankedScreen.LoginButton", "wait 1");

		RankedScreen screen = RankedScreen.instance;
		// After login the local save holds the server's id for the account.
		Assert.Equal(OnServer(email).GetProperty("id").GetInt32(), SaveLoadHandler.instance.data.id);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.False(screen.emailOrPasswordWrong.activeSelf || screen.codeIncorrect.activeSelf || screen.Login.activeSelf);
		// A new account has 0 points, which shows as Wood 5.
		Assert.Equal("0 Points", screen.rankPoints.text);
		Assert.Equal("Wood 5", screen.title.text);
		Assert.Equal(screen.AddSuffixToInt(screen.opponents.yourPlace), screen.placement.text);
		Assert.True(screen.opponents.yourPlace > 0);
		// Neither the old nor the new password may appear in the saved preferences.
		string prefs = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"));
		Assert.DoesNotContain("oldpassword", prefs);
		Assert.DoesNotContain("newpassword", prefs);
	}

	[Fact]
	public void RankedScreenShowsEachError()
	{
		string email = NewEmail();
		// "short" has five characters, which is too short; a mismatched confirmation is refused
		// next, and no account exists yet, so the id stays 0.
		Do("open RankedScreen", "type RankedScreen.emailInput " + email, "type RankedScreen.passInput short",
			"type RankedScreen.confirmPassInput short", "call RankedScreen.CreateUser");
		RankedScreen screen = RankedScreen.instance;
		Assert.True(screen.passwordTooShort.activeSelf);
		Do("type RankedScreen.passInput longpassword", "type RankedScreen.confirmPassInput longpassworx", "call RankedScreen.CreateUser");
		Assert.True(screen.passwordMismatch.activeSelf);
		Assert.Equal(0, SaveLoadHandler.instance.data.id);

		// The first create succeeds and the second, with the same email, is refused as taken.
		Do("type RankedScreen.confirmPassInput longpassword", "call RankedScreen.CreateUser", "wait 1", "call RankedScreen.CreateUser", "wait 1");
		Assert.True(screen.emailAlreadyTaken.activeSelf);
		Do("type RankedScreen.passInput wrongpassword", "call RankedScreen.LoginButton", "wait 1");
		Assert.True(screen.emailOrPasswordWrong.activeSelf);
		Do("type RankedScreen.newPassEmailInput " + email, "call RankedScreen.ForgotPassword", "wait 1");
		// A "1" in front of the mailed code makes seven characters, so the code can't match.
		Do("type RankedScreen.newPassInput newpassword", "type RankedScreen.newConfirmPassInput newpassword",
			"type RankedScreen.verificationCode 1" + MailedCode(email), "call RankedScreen.SubmitPassReset", "wait 1");
		Assert.True(screen.codeIncorrect.activeSelf);
	}

	[Fact]
	public void RankedWinThroughVictoryRaisesTheServersRankPoints()
	{
		string email = NewEmail();
		StartRankedMatch(email, 1);
		MainMenu menu = MainMenu.instance;
		// During the match the enemy label shows the medium opponent's name, the computer plays
		// the opponent's best race, and the opponent's email is kept in a pref until the result is
		// in.
		Assert.Equal(menu.RankedEnemyPlayer_Medium_Name.text, UnityEngine.Object.FindObjectsOfType<EnemyPlayerNameInGame>()[0].enemyNameLabel.text);
		Assert.Equal(menu.ChosenOpponent.talents.GetBestRace(), ComputerPlayer.raceIndex);
		Assert.Equal(menu.ChosenOpponent.email, PlayerPrefs.GetString("RankedOpponent"));
		Assert.Equal(5, GameEngine.playerIncome);

		// Dealing one damage per enemy life wins the match, and the wait lets the result reach the
		// server.
		int lives = InitiateGame.instance.EnemyLives();
		for (int i = 0; i < lives; i++)
			Do("call DamageEnemy.DealDamage");
		Do("wait 1");

		// The server's points, the local pref and the dialog text must all agree.
		int points = OnServer(email).GetProperty("rank_points").GetInt32();
		Assert.True(points > 0);
		Assert.Equal(points, PlayerPrefs.GetInt("RankPoints"));
		Assert.Equal(points + " Rank Points", RankedDialog.instance.text.text);
		Assert.Equal(1, OnServer(email).GetProperty("giants_ranked_wins").GetInt32());
		// Race 1 was played, so the Giants counters rise by one.
		Assert.Equal(1, SaveLoadHandler.instance.data.GiantsWins);
		Assert.Equal("", PlayerPrefs.GetString("RankedOpponent"));
	}

	// The top league's sprite is put away when ranked play is opened again for lower opponents.
	[Fact]
	public void EachOpponentShowsTheSpriteOfItsLeagueAlone()
	{
		Opponents();
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase");
		SignUp(NewEmail(), "longpassword");
		Do("close RankedScreen");
		MainMenu menu = MainMenu.instance;
		// When the easy opponent's 1000 points equal the top score, the top league's sprite 6
		// shows; at 0 points only sprite 0 may stay active.
		RankedScreen.instance.opponents.highestPoints = 1000;
		menu.easyOpponent.RankPoints = 1000;
		Do("call MainMenu.RankedGame");
		Assert.True(menu.RankedPlayerEasySprite[6].activeSelf);
		menu.easyOpponent.RankPoints = 0;
		Do("call InitiateGame.HideAll", "call MainMenu.RankedGame");
		Assert.Equal(new[] { menu.RankedPlayerEasySprite[0] }, menu.RankedPlayerEasySprite.Where(s => s.activeSelf));
	}

	// The result is sent again after a network error, and the loss is counted once.
	[Fact]
	public void RankedLossCountsForTheRaceAndNeverTakesPointsBelowZero()
	{
		string email = NewEmail();
		StartRankedMatch(email, 3);
		// Clearing GAME_SERVER_URL makes the report during the concede and the six-second wait
		// fail; the URL is restored in finally and the next three seconds let the result be sent
		// again.
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		try
		{
			Do("call DamagePlayer.Concede", "wait 6");
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);
		}
		Do("wait 3");

		// The delta is negative, but the player had 0 points, so the stored points stay at 0 on
		// both sides.
		Assert.True(PlayerPrefs.GetInt("RankedPointsDelta") < 0);
		Assert.Equal(PlayerPrefs.GetInt("RankedPointsDelta") + " Rank Points", RankedDialog.instance.text.text);
		Assert.Equal(0, PlayerPrefs.GetInt("RankPoints"));
		Assert.Equal(0, OnServer(email).GetProperty("rank_points").GetInt32());
		Assert.Equal(1, OnServer(email).GetProperty("undead_ranked_losses").GetInt32());
		Assert.Equal(1, OnServer(email).GetProperty("skilled_losses").GetInt32());
		Assert.Equal(1, SaveLoadHandler.instance.data.UndeadLosses);
		Assert.Equal("", PlayerPrefs.GetString("RankedOpponent"));
	}

	[Fact]
	public void ProfileSavesTheNameAndShowsBestRaceLeaderboardAndRankedWinRates()
	{
		// A Giants talent makes Giants the best race shown, and 3 Marsh wins of 4 games give
		// 75.00%.
		SignUp(NewEmail(), "longpassword");
		SaveLoadHandler.instance.data.GiantsAttackTalents[0] = true;
		SaveLoadHandler.instance.data.MarshWins = 3;
		SaveLoadHandler.instance.data.MarshLosses = 1;
		Do("close RankedScreen", "open ProfileScreen", "type ProfileScreen.playerName Zed", "call ProfileScreen.ChangeName",
			"call ProfileScreen.GetLeaderboard", "wait 1", "call ProfileScreen.GetRankedStats");

		ProfileScreen profile = ProfileScreen.instance;
		Assert.Equal("Zed", PlayerPrefs.GetString("PlayerName"));
		Assert.True(profile.Giants.activeSelf);
		Assert.False(profile.Marsh.activeSelf);
		Assert.Equal(TopTen()[0].GetProperty("name").GetString(), profile.playerNames[0].text);
		Assert.Equal("Zed - 75.00% Win Rate", profile.rankedTitle.text);
		Assert.StartsWith("Win Rate\n75.00%\n0.00%", profile.rankedWinrate.text);
	}

	/// <summary>
	/// The points and the top score are set after the screen opens, so callers run DisplayData to
	/// refresh it.
	/// </summary>
	static RankedScreen OpenRankedScreen(int points, int highest)
	{
		Do("open RankedScreen");
		PlayerPrefs.SetInt("RankPoints", points);
		RankedScreen.instance.opponents.highestPoints = highest;
		return RankedScreen.instance;
	}

	/// <summary>
	/// The title depends on the share of the top score: 720 of 1000 gives Platinum 3 and 150 gives
	/// Iron 5. "Master " keeps its trailing space, and exactly one shield index is active.
	/// </summary>
	[Theory]
	[InlineData(1800, 2000, "Diamond 3", 4)]
	[InlineData(720, 1000, "Platinum 3", 3)]
	[InlineData(520, 1000, "Gold 2", 2)]
	[InlineData(150, 1000, "Iron 5", 1)]
	[InlineData(350, 1000, "Iron 1", 1)]
	[InlineData(600, 1000, "Platinum 5", 3)]
	[InlineData(0, 1000, "Wood 5", 0)]
	[InlineData(950, 1000, "Master ", 5)]
	[InlineData(990, 1000, "Grandmaster", 5)]
	public void LeagueAndRankFollowTheShareOfTheTopScore(int points, int highest, string title, int shield)
	{
		RankedScreen screen = OpenRankedScreen(points, highest);
		screen.DisplayData();
		Assert.Equal(title, screen.title.text);
		Assert.Equal(points + " Points", screen.rankPoints.text);
		for (int i = 0; i < screen.ShieldRank.Count; i++)
			Assert.Equal(i == shield, screen.ShieldRank[i].activeSelf);
	}

	/// <summary>
	/// Index 1 picks the medium opponent. At equal points a win gives 30 and a loss costs 40,
	/// against a 700 opponent 2 and 69, and against a 1400 opponent 70 and 4.
	/// </summary>
	[Theory]
	[InlineData(1000, 1000, 30, -40)]
	[InlineData(1000, 700, 2, -69)]
	[InlineData(1000, 1400, 70, -4)]
	public void RankPointsWonAndLostDependOnTheGap(int player, int opponent, int won, int lost)
	{
		MainMenu menu = MainMenu.instance;
		PlayerPrefs.SetInt("RankPoints", player);
		menu.mediumOpponent = new MainMenu.RankedPlayer("Rival") { RankPoints = opponent };
		menu.RankedPlayerSelectionIndex = 1;
		Assert.Equal(won, Invoke<int>(menu, "GetRankPointsWon"));
		Assert.Equal(lost, Invoke<int>(menu, "GetRankPointsLost"));
	}

	static T Invoke<T>(object target, string method)
	{
		// Calls a parameterless instance method by name, public or not.
		return (T)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
	}

	[Fact]
	public void TalentsPackToAndFromTheServerFormat()
	{
		// Fields are bitmasks: 5 sets talents 0 and 2 and 1 << 17 sets talent 17. Giants isn't
		// unlocked, so its mask of 7 reads as no talents and goes back as 0.
		UserDataStruct sent = new UserDataStruct { marsh_unlocked = true, marsh_attack = 5, marsh_survival = 1 << 17, mech_unlocked = true, mech_fort = 3, giants_attack = 7 };
		Data data = new Data();
		data.FromServer(sent);
		Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 18).Where(i => data.MarshAttackTalents[i]));
		Assert.True(data.MarshSurvivalTalents[17]);
		Assert.Equal(0, data.CountGiants());
		Assert.Equal(1, PlayerPrefs.GetInt("MarshUnlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("GiantsUnlocked"));

		UserDataStruct back = data.ToServer();
		Assert.Equal((5, 1 << 17, 0, 3, 0, 0), (back.marsh_attack, back.marsh_survival, back.marsh_fort, back.mech_fort, back.mech_attack, back.giants_attack));
		Assert.True(back.marsh_unlocked && back.mech_unlocked && !back.giants_unlocked);

		MainMenu.RankedPlayer rival = new MainMenu.RankedPlayer("");
		Data theirs = new Data();
		// The rival's undead_fort mask of 6 sets talents 1 and 2, which makes Undead (index 3) the
		// best race.
		theirs.FromServer(new UserDataStruct { name = "Rival", rank_points = 120, lives_upgrade = 4, gold_upgrade = 15, undead_unlocked = true, undead_fort = 6 }, rival);
		Assert.Equal(("Rival", 120, 4, 15), (rival.PlayerName, rival.RankPoints, rival.extraLives, rival.extraGold));
		Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 18).Where(i => theirs.UndeadFortificationTalents[i]));
		Assert.Equal(3, theirs.GetBestRace());
	}

	/// <summary>
	/// Counts are per race in index order, and ties go to the lower index: 12 and 12 pick race 1,
	/// and all 3s pick race 0.
	/// </summary>
	[Theory]
	[InlineData(new[] { 0, 12, 0, 0, 12 }, 1)]
	[InlineData(new[] { 3, 3, 3, 3, 3 }, 0)]
	[InlineData(new[] { 0, 0, 5, 5, 0 }, 2)]
	[InlineData(new[] { 0, 0, 0, 1, 2 }, 4)]
	[InlineData(new[] { 0, 0, 0, 7, 2 }, 3)]
	public void BestRaceIsTheMostTalentsWithTiesToTheEarlierRace(int[] attackTalents, int best)
	{
		Data data = new Data();
		var trees = new[] { data.MarshAttackTalents, data.GiantsAttackTalents, data.MagmaAttackTalents, data.UndeadAttackTalents, data.MechAttackTalents };
		for (int race = 0; race < 5; race++)
			for (int i = 0; i < attackTalents[race]; i++)
				trees[race][i] = true;
		Assert.Equal(best, data.GetBestRace());
	}
}
