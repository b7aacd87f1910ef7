/*
 * Shows one selected race's locally recorded results for five entries, i = 0 to 4, read from
 * PlayerPrefs keys shaped "Wins{selected},{i}" and "GamesPlayed{selected},{i}". Select stores the
 * index, highlights its selector and redraws; OnEnable redraws with the current index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProfileStats : MonoBehaviour
{
    public Text winrate;
    public Text wins;
    public Text losses;
    public Text title;

    public int selectedIndex;
    public List<GameObject> selectors;

    private void OnEnable()
    {
        DisplayText();
    }

    void DisplayText()
    {
        // An index outside 0 to 4 leaves the previous title in place.
        if (selectedIndex == 0)
        {
            title.text = "Marsh Stats";
        }
        else if (selectedIndex == 1)
        {
            title.text = "Giants Stats";
        }
        else if (selectedIndex == 2)
        {
            title.text = "Magma Stats";
        }
        else if (selectedIndex == 3)
        {
            title.text = "Undead Stats";
        }
        else if (selectedIndex == 4)
        {
            title.text = "Mech Stats";
        }

        wins.text = "Wins\n";
        for (int i = 0; i < 5; i ++)
        {
            wins.text += PlayerPrefs.GetInt("Wins" + selectedIndex + "," + i) + "\n";
        }

        losses.text = "Losses\n";
        for (int i = 0; i < 5; i ++)
        {
            int gamesPlayed = PlayerPrefs.GetInt("GamesPlayed" + selectedIndex + "," + i);
            int winGames = PlayerPrefs.GetInt("Wins" + selectedIndex + "," + i);
            // Losses are not stored; they are derived as games played minus wins, so 4 played with
            // 3 won shows 1.
            int lossGames = gamesPlayed - winGames;

            losses.text += lossGames + "\n";
        }

        winrate.text = "Win Rate\n";
        for (int i = 0; i < 5; i ++)
        {
            int gamesPlayed = PlayerPrefs.GetInt("GamesPlayed" + selectedIndex + "," + i);
            int winGames = PlayerPrefs.GetInt("Wins" + selectedIndex + "," + i);

            float winrateNum = (float)winGames / gamesPlayed;
            // With no wins the rate is forced to 0, which also covers 0 games, where 0 / 0 would
            // give NaN. For example, 3 wins out of 4 games prints 75.0%.
            if (winGames == 0)
                winrateNum = 0;
            winrateNum *= 100;
            winrate.text += string.Format("{0:0.0}", winrateNum) + "%" + "\n";
        }
    }

    public void Select(int index)
    {
        selectedIndex = index;
        // selectors needs at least five entries, and only the one at the chosen index stays
        // active.
        for (int i = 0; i < 5; i ++)
        {
            selectors[i].SetActive(selectedIndex == i);
        }
        DisplayText();
    }
}
