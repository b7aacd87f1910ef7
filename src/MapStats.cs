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
	/// Reads PlayerPrefs keys "MapWins{map},{i}" and "MapGamesPlayed{map},{i}" for i from 0 to 4,
	/// with the map taken from the dropdown. Missing keys count as 0.
	/// </summary>
	public void DisplayText()
	{
		this.wins.text = "Wins\n";
		for (int i = 0; i < 5; i++)
		{
			Text text = this.wins;
			text.text = text.text + PlayerPrefs.GetInt("MapWins" + this.mapDropdown.value + "," + i) + "\n";
		}
		this.losses.text = "Losses\n";
		for (int j = 0; j < 5; j++)
		{
			int num = PlayerPrefs.GetInt("MapGamesPlayed" + this.mapDropdown.value + "," + j);
			int num2 = PlayerPrefs.GetInt("MapWins" + this.mapDropdown.value + "," + j);
			// Losses are not stored; they are games played minus wins.
			int num3 = num - num2;
			Text text2 = this.losses;
			text2.text = text2.text + num3 + "\n";
		}
		this.winrate.text = "Win Rate\n";
		for (int k = 0; k < 5; k++)
		{
			int num4 = PlayerPrefs.GetInt("MapGamesPlayed" + this.mapDropdown.value + "," + k);
			int num5 = PlayerPrefs.GetInt("MapWins" + this.mapDropdown.value + "," + k);
			float num6 = (float)num5 / (float)num4;
			// With no games played, 0 / 0 would give NaN, so no wins displays as 0.0%. For
			// example, 3 wins out of 4 displays as 75.0%.
			if (num5 == 0)
			{
				num6 = 0f;
			}
			num6 *= 100f;
			Text text3 = this.winrate;
			text3.text = text3.text + string.Format("{0:0.0}", num6) + "%\n";
		}
	}
}
