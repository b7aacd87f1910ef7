/*
 * Runs the match economy on timers. Both sides earn their income every three seconds, and incomes
 * grow every 48 seconds. Meanwhile, clickable coins appear at random spots in a spawn area, and
 * the computer side gains gold each time. Gold, income, scaling values and battle statistics are
 * static, so other scripts read and change them directly.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameEngine : MonoBehaviour 
{
	public static GameEngine instance;
	public GameObject singleCoin;
	public GameObject pileOfCoins;
	public GameObject coinSpawnArea;
	public Text goldText;
	public static int playerIncome;
	public static int playerGold;
	public static int playerRaceIndex;

	private List<GameObject> coinObjects = new List<GameObject>();
	public static int ComputerScaling = 50;
	public static int PlayerScaling = 40;
	
	public static float player_DamageDealt;
	public static float player_HealingDone;
	public static int player_CreaturesSummoned;
	public static int player_CreaturesKilled;

	public static float enemy_DamageDealt;
	public static float enemy_HealingDone;
	public static int enemy_CreaturesSummoned;
	public static int enemy_CreaturesKilled;

	void Start () 
	{
		instance = this;
	}
	
	void OnEnable () 
	{
		// The tutorial opens only on the first enable, because the flag is then stored as 1.
		if (PlayerPrefs.GetInt("Tutorial") == 0)
		{
			PlayerPrefs.SetInt("Tutorial" , 1);
			MainMenu.instance.tutorial.SetActive(true);
		}
		
		// These names must match method names; OnDisable cancels all of them, so re-enabling
		// restarts the schedule from zero.
		InvokeRepeating("Income",0f,3f);
		Invoke("SpawnCoins",7f);
		InvokeRepeating("IncreaseIncome",48f,48f);
	}
	
	void OnDisable () 
	{
		CancelInvoke();
	}

	void Update () 
	{
		goldText.text = playerGold.ToString();
	}
	
	/// <summary>
	/// Raises each income by 1 while it is below a third of its scaling value, using integer
	/// division (below 16 for the computer and 13 for the player), then clamps it to the full
	/// scaling value.
	/// </summary>
	public void IncreaseIncome()
	{
		if (ComputerPlayer.income < ComputerScaling/3)
			ComputerPlayer.income ++;
		if (playerIncome < PlayerScaling/3)
			playerIncome ++;
		if (ComputerPlayer.income > ComputerScaling)
			ComputerPlayer.income = ComputerScaling;
		if (playerIncome > PlayerScaling)
			playerIncome = PlayerScaling;
	}
	
	public void Income()
	{
		ComputerPlayer.gold += ComputerPlayer.income;
		playerGold += playerIncome;
	}

	public void SpawnCoinBlackHeartsPearl()
	{
		// Offsets the new object from the area's origin by up to its width to the right and its
		// height downward.
		float x = Random.value * coinSpawnArea.GetComponent<RectTransform>().rect.width;
		float y = -Random.value * coinSpawnArea.GetComponent<RectTransform>().rect.height;
		GameObject pile = Instantiate(pileOfCoins,coinSpawnArea.transform);
		pile.transform.localPosition = new Vector3(x,y,0);
		coinObjects.Add(pile);
		ComputerPlayer.gold += 19;
	}

	public void SpawnCoins()
	{
		// Drops list entries whose coins have already been destroyed.
		coinObjects.RemoveAll((GameObject coin) => coin == null);
		
		for (int i = 0; i < coinObjects.Count; i ++)
		{
			// Destroy takes effect at the end of the frame, so these entries still count toward
			// the limit below.
			if (!coinObjects[i].activeSelf)
				Destroy(coinObjects[i]);
		}
		// With more than five coins tracked, nothing spawns; the method retries in 4 to 16
		// seconds, and the computer still gains 30 gold.
		if (coinObjects.Count > 5)
		{
			coinObjects.RemoveAll((GameObject coin) => coin == null);
			Invoke("SpawnCoins", Random.value * 12 + 4);
			ComputerPlayer.gold += 25;
			ComputerPlayer.gold += 5;
		}
		else
		{
			float x = Random.value * coinSpawnArea.GetComponent<RectTransform>().rect.width;
			float y = -Random.value * coinSpawnArea.GetComponent<RectTransform>().rect.height;
			
			// Roughly one time in five this spawns a pile worth 22 to the computer; otherwise it
			// spawns a single coin worth 6.
			if (Random.value > 0.8)
			{
				GameObject pile = Instantiate(pileOfCoins,coinSpawnArea.transform);
				pile.transform.localPosition = new Vector3(x,y,0);
				coinObjects.Add(pile);
				ComputerPlayer.gold += 22;
			}
			else
			{
				GameObject coin = Instantiate(singleCoin,coinSpawnArea.transform);
				coin.transform.localPosition = new Vector3(x,y,0);
				coinObjects.Add(coin);
				ComputerPlayer.gold += 6;
			}
			// Each spawn schedules the next one 1.33 to 7.33 seconds later, which keeps the loop
			// running.
			Invoke("SpawnCoins", Random.value * 6 + 1.33f);
		}
	}
}
