/*
 * Shows per-map statistics for the map chosen in the dropdown, filling three text columns with
 * five rows each from stored PlayerPrefs counters and refreshing whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapStats : MonoBehaviour
{
	public Text winrate;

	public Text wins;

	public Text losses;

	public Dropdown mapDropdown;

	private void OnEnable()
	{
		this.DisplayText();
	}

	/// <summary>
	/// Keys take the form "MapWins{map},{row}" and "MapGamesPlayed{map},{row}" for rows 0–4; losses
	/// are games played minus wins.
	/// </summary>
	public void DisplayText()
	{
		this.wins.text = "Wins\n";
		for (int i = 0; i < 5; i++)
		{
			this.wins.text += PlayerPrefs.GetInt("MapWins" + this.mapDropdown.value + "," + i) + "\n";
		}
		this.losses.text = "Losses\n";
		for (int j = 0; j < 5; j++)
		{
			int gamesPlayed = PlayerPrefs.GetInt("MapGamesPlayed" + this.mapDropdown.value + "," + j);
			int winGames = PlayerPrefs.GetInt("MapWins" + this.mapDropdown.value + "," + j);
			int lossGames = gamesPlayed - winGames;
			this.losses.text += lossGames + "\n";
		}
		this.winrate.text = "Win Rate\n";
		for (int k = 0; k < 5; k++)
		{
			int gamesPlayed = PlayerPrefs.GetInt("MapGamesPlayed" + this.mapDropdown.value + "," + k);
			int winGames = PlayerPrefs.GetInt("MapWins" + this.mapDropdown.value + "," + k);
			// With no games played, 0/0 gives NaN, which becomes 0 because wins are 0 too.
			// Example: 3 wins in 8 games shows 37.5%.
			float winrateNum = (float)winGames / gamesPlayed;
			if (winGames == 0)
			{
				winrateNum = 0f;
			}
			winrateNum *= 100f;
			this.winrate.text += string.Format("{0:0.0}", winrateNum) + "%\n";
		}
	}
}
