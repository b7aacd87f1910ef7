/*
 * Drives the profile screen: on enable it restores the saved player name and shows the emblem for
 * the player's best race. On demand it either fills a ten-row leaderboard from the server or
 * builds ranked win and loss columns from the locally held save data. Leaderboard rows are
 * addressed by one index into three parallel collections, rankPoints, playerNames and
 * playerKingdoms, so all three need at least ten entries in the same row order. Race order
 * throughout is Marsh, Giants, Magma, Undead, Mech, matching the values 0 to 4 that GetBestRace
 * returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProfileScreen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the screen; if several instances wake, the last one
    /// is kept.
    /// </summary>
    public static ProfileScreen instance;
    public InputField playerName;

    Leaderboard players;

    public GameObject Marsh;
    public GameObject Giants;
    public GameObject Magma;
    public GameObject Undead;
    public GameObject Mech;

    public GameObject rankedStatsWindow;
    public GameObject leaderboardWindow;

    public List<Text> rankPoints;
    public List<Text> playerNames;
    /// <summary>
    /// Not filled from the inspector: Awake builds it from the ten playerNKingdoms lists, because
    /// Unity does not serialize a list of lists.
    /// </summary>
    public List<List<GameObject>> playerKingdoms;

    public List<GameObject> player1Kingdoms;
    public List<GameObject> player2Kingdoms;
    public List<GameObject> player3Kingdoms;
    public List<GameObject> player4Kingdoms;
    public List<GameObject> player5Kingdoms;
    public List<GameObject> player6Kingdoms;
    public List<GameObject> player7Kingdoms;
    public List<GameObject> player8Kingdoms;
    public List<GameObject> player9Kingdoms;
    public List<GameObject> player10Kingdoms;

    public Text rankedWins;
    public Text rankedLosses;
    public Text rankedWinrate;
    public Text rankedTitle;

    public GameObject loadingLeaderboard;
    public GameObject loadingRankedData;
    public GameObject noRankedData;

    void Awake()
    {
        instance = this;
        // The order of these adds is the leaderboard row order, so player1Kingdoms is row 0 and
        // player10Kingdoms is row 9.
        playerKingdoms = new List<List<GameObject>>();
        playerKingdoms.Add(player1Kingdoms);
        playerKingdoms.Add(player2Kingdoms);
        playerKingdoms.Add(player3Kingdoms);
        playerKingdoms.Add(player4Kingdoms);
        playerKingdoms.Add(player5Kingdoms);
        playerKingdoms.Add(player6Kingdoms);
        playerKingdoms.Add(player7Kingdoms);
        playerKingdoms.Add(player8Kingdoms);
        playerKingdoms.Add(player9Kingdoms);
        playerKingdoms.Add(player10Kingdoms);
    }

    public void ChangeName()
    {
        // Saves under the same key that OnEnable reads, so the name is kept across sessions.
        PlayerPrefs.SetString("PlayerName", playerName.text);
    }

    void OnEnable()
    {
        playerName.text = PlayerPrefs.GetString("PlayerName");


        // One emblem is shown for each value from 0 to 4; any other value hides all five.
        int bestRace = SaveLoadHandler.instance.data.GetBestRace();
        Marsh.SetActive(bestRace == 0);
        Giants.SetActive(bestRace == 1);
        Magma.SetActive(bestRace == 2);
        Undead.SetActive(bestRace == 3);
        Mech.SetActive(bestRace == 4);
    }

    public void GetLeaderboard()
    {
        // The reply arrives in ReceivedLeaderboard, which is the only place the loading indicator
        // is hidden again.
        StartCoroutine(UserCom.GetLeaderboard(ReceivedLeaderboard));
        loadingLeaderboard.SetActive(true);
    }

    void ReceivedLeaderboard(bool err, string data, long responseCode)
    {
        // The indicator is hidden first so it clears on every outcome. If the leaderboard window
        // was closed while waiting, the reply is dropped and no rows are touched.
        loadingLeaderboard.SetActive(false);
        if (!leaderboardWindow.activeSelf)
            return;
        else
        {
            if (err)
            {
                // An error only logs the status code, and the rows keep what they showed before.
                Debug.Log(responseCode);
                return;
            }
            else
            {
                players = JsonUtility.FromJson<Leaderboard>(data);
                // Users are taken in server order, skipping repeated ids, until ten distinct
                // players fill rows 0 to 9. For ids 5, 5, 7, the second 5 is skipped without using
                // a row, so id 7 lands in row 1.
                List<int> ids = new List<int>();
                int count = 0;
                for (int x = 0; x < players.users.Count; x++)
                {
                    if (ids.Contains(players.users[x].id))
                        continue;
                    else
                    {
                        if (count < 10)
                        {
                            ids.Add(players.users[x].id);
                            rankPoints[count].text = players.users[x].rank_points.ToString();
                            playerNames[count].text = players.users[x].name.ToString();
                            // A temporary RankedPlayer with fresh Data exists only so that
                            // FromServer can decode this user's records and GetBestRace can choose
                            // the icon.
                            MainMenu.RankedPlayer player = new MainMenu.RankedPlayer(string.Empty);
                            player.talents = new Data();
                            player.talents.FromServer(players.users[x], player);
                            int bestRace = player.talents.GetBestRace();
                            // Each row's icon list is indexed the same way GetBestRace counts, so
                            // only the icon at that index is switched on.
                            for (int i = 0; i < playerKingdoms[count].Count; i ++)
                            {
                                playerKingdoms[count][i].SetActive(i == bestRace);
                            }
                            count++;
                        }
                        else
                            break;
                    }
                }
            }
        }
    }

    public void GetRankedStats()
    {
        // The ranked view is built only once an email has been stored, which CreateUser,
        // LoginButton and ForgotPassword do; otherwise the no-data panel is shown.
        if (PlayerPrefs.GetString("PlayerEmail").Length > 0)
        {
            rankedTitle.text = PlayerPrefs.GetString("PlayerName") + " - ";

            // Wins, losses and win rate are three separate Text columns. Each has a header line
            // and then one line per race in the same order, so the columns line up row by row.
            rankedWins.text = "Wins\n";
            rankedWins.text += SaveLoadHandler.instance.data.MarshWins + "\n";
            rankedWins.text += SaveLoadHandler.instance.data.GiantsWins + "\n";
            rankedWins.text += SaveLoadHandler.instance.data.MagmaWins + "\n";
            rankedWins.text += SaveLoadHandler.instance.data.UndeadWins + "\n";
            rankedWins.text += SaveLoadHandler.instance.data.MechWins;

            rankedLosses.text = "Losses\n";
            rankedLosses.text += SaveLoadHandler.instance.data.MarshLosses + "\n";
            rankedLosses.text += SaveLoadHandler.instance.data.GiantsLosses + "\n";
            rankedLosses.text += SaveLoadHandler.instance.data.MagmaLosses + "\n";
            rankedLosses.text += SaveLoadHandler.instance.data.UndeadLosses + "\n";
            rankedLosses.text += SaveLoadHandler.instance.data.MechLosses;

            rankedWinrate.text = "Win Rate\n";
            // The rate is 100 * wins / max(wins + losses, 1), printed with two decimals. For
            // example, 3 wins and 1 loss give 75.00%, and no games give 0 / 1 = 0.00% rather than
            // dividing by zero.
            rankedWinrate.text += (100f * SaveLoadHandler.instance.data.MarshWins / (Math.Max(SaveLoadHandler.instance.data.MarshWins + SaveLoadHandler.instance.data.MarshLosses, 1))).ToString("0.00") + "%\n";
            rankedWinrate.text += (100f * SaveLoadHandler.instance.data.GiantsWins / (Math.Max(SaveLoadHandler.instance.data.GiantsWins + SaveLoadHandler.instance.data.GiantsLosses, 1))).ToString("0.00") + "%\n";
            rankedWinrate.text += (100f * SaveLoadHandler.instance.data.MagmaWins / (Math.Max(SaveLoadHandler.instance.data.MagmaWins + SaveLoadHandler.instance.data.MagmaLosses, 1))).ToString("0.00") + "%\n";
            rankedWinrate.text += (100f * SaveLoadHandler.instance.data.UndeadWins / (Math.Max(SaveLoadHandler.instance.data.UndeadWins + SaveLoadHandler.instance.data.UndeadLosses, 1))).ToString("0.00") + "%\n";
            rankedWinrate.text += (100f * SaveLoadHandler.instance.data.MechWins / (Math.Max(SaveLoadHandler.instance.data.MechWins + SaveLoadHandler.instance.data.MechLosses, 1))).ToString("0.00") + "%";

            float totalWins = SaveLoadHandler.instance.data.MarshWins + SaveLoadHandler.instance.data.GiantsWins + SaveLoadHandler.instance.data.MagmaWins + SaveLoadHandler.instance.data.UndeadWins + SaveLoadHandler.instance.data.MechWins;
            float totalLosses = SaveLoadHandler.instance.data.MarshLosses + SaveLoadHandler.instance.data.GiantsLosses + SaveLoadHandler.instance.data.MagmaLosses + SaveLoadHandler.instance.data.UndeadLosses + SaveLoadHandler.instance.data.MechLosses;
            // The overall rate uses the same clamp to at least one game. For example, 10 wins and
            // 5 losses across all races make the title read the name followed by " - 66.67% Win
            // Rate".
            string totalPercentage = (100f * totalWins / Mathf.Max(totalWins + totalLosses, 1)).ToString("0.00") + "% Win Rate";
            rankedTitle.text += totalPercentage;
        }
        else
        {
            noRankedData.SetActive(true);
        }
    }
}
