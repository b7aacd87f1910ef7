/*
 * Holds gold and gems as statics saved in PlayerPrefs. Start loads both values and subscribes to
 * the Victory and EvolutionScreen change events; OnDestroy unsubscribes. Every change updates the
 * text and writes the new value straight back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Currency : MonoBehaviour 
{
	public static Currency instance;
	public static int gold;
	public static int gems;

	public Text goldText;
	public Text gemsText;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		gold = PlayerPrefs.GetInt("Gold");
		gems = PlayerPrefs.GetInt("Gems");

		Victory.ChangeGems += ChangeGems;
		Victory.ChangeGold += ChangeGold;
		EvolutionScreen.ChangeGold += ChangeGold;

		// A change of zero just shows the loaded values.
		ChangeGold(0);
		ChangeGems(0);
	}

	void OnDestroy()
	{
		Victory.ChangeGems -= ChangeGems;
		Victory.ChangeGold -= ChangeGold;
		EvolutionScreen.ChangeGold -= ChangeGold;
	}

	public void ChangeGold(int amount)
	{
		gold += amount;
		goldText.text = gold.ToString();
		PlayerPrefs.SetInt("Gold", gold);
	}

	public void ChangeGems(int amount)
	{
		gems += amount;
		gemsText.text = gems.ToString();
		PlayerPrefs.SetInt("Gems", gems);
	}
}
