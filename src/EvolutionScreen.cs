/*
 * Drives the race unlock screen, which shows the five races' lock states, levels and talent counts
 * for each branch, and sells locked races for gold. Unlock flags live in PlayerPrefs under keys of
 * the form RaceUnlocked, while levels and talents come from SaveLoadHandler.instance.data, which
 * is saved whenever the screen is disabled. BuyRace must run before ConfirmPurchase, since it
 * fixes the price and the selected race that the confirmation uses. Enabling the screen or
 * completing a purchase rebuilds the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvolutionScreen : MonoBehaviour 
{
	public delegate void IntegerEvent(int x);
	public static event IntegerEvent ChangeGold;
	/// <summary>
	/// Set in Awake to the most recently awakened screen, so other scripts can reach it.
	/// </summary>
	public static EvolutionScreen instance;
	public GameObject costWindow;
	public GameObject notEnoughGold;
	public Text costText;
	public Text titleText;
	private int goldCostToBuy;
	public GameObject MarshLockButton;
	public GameObject GiantsLockButton;
	public GameObject MagmaLockButton;
	public GameObject UndeadLockButton;
	public GameObject MechLockButton;
	public Text MarshLevel;
	public Text GiantLevel;
	public Text MagmaLevel;
	public Text UndeadLevel;
	public Text MechLevel;

	public int selectedIndex;

	/// <summary>
	/// Race price, indexed by how many races are already unlocked, so each purchase makes the next
	/// one dearer: with none owned the first costs 50, and with two owned the next costs 1000.
	/// </summary>
	private int[] costs = new int[] 
	{
		50,300,1000,5000,10000,10000,10000,10000,10000,10000,10000
	};
	public Text MarshAttack;
	public Text MarshFort;
	public Text MarshSurvival;
	public Text GiantAttack;
	public Text GiantFort;
	public Text GiantSurvival;
	public Text MagmaAttack;
	public Text MagmaFort;
	public Text MagmaSurvival;
	public Text UndeadAttack;
	public Text UndeadFort;
	public Text UndeadSurvival;
	public Text MechAttack;
	public Text MechFort;
	public Text MechSurvival;
	/// <summary>
	/// Display names by race index, in the same order as the index cases in ConfirmPurchase.
	/// </summary>
	private string[] races = new string[]
	{
		"Marsh", "Giants", "Magma", "Undead", "Mech"
	};

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Writes the shared save data each time the screen closes.
	/// </summary>
	void OnDisable()
	{
		SaveLoad.SaveData(SaveLoadHandler.instance.data);
	}
	
	void OnEnable ()
	{
		ComputeDisplay();
	}
	
	public void BuyRace(int index)
	{
		// An unset PlayerPrefs key reads as 0, and ConfirmPurchase sets flags to 1, so this sum is
		// the number of races owned.
		int ownedRaceCount = PlayerPrefs.GetInt("MarshUnlocked");
		ownedRaceCount += PlayerPrefs.GetInt("GiantsUnlocked");
		ownedRaceCount += PlayerPrefs.GetInt("MagmaUnlocked");
		ownedRaceCount += PlayerPrefs.GetInt("UndeadUnlocked");
		ownedRaceCount += PlayerPrefs.GetInt("MechUnlocked");
		// The price is fixed at selection time and kept in goldCostToBuy for ConfirmPurchase.
		goldCostToBuy = costs[ownedRaceCount];
		
		costWindow.SetActive(true);
		costText.text = goldCostToBuy.ToString();
		titleText.text = "Buy " + races[index];
		
		// Remembered so that ConfirmPurchase knows which race to unlock.
		selectedIndex = index;
	}

	public void ConfirmPurchase()
	{
		// Checks the gold held by Currency, but the deduction itself goes out through the
		// ChangeGold event below.
		if (Currency.gold >= goldCostToBuy)
		{
			PlayerPrefs.SetInt("NewPlayer", 1);
			
			if (selectedIndex == 0)
				PlayerPrefs.SetInt("MarshUnlocked", 1);
			else if (selectedIndex == 1)
				PlayerPrefs.SetInt("GiantsUnlocked", 1);
			else if (selectedIndex == 2)
				PlayerPrefs.SetInt("MagmaUnlocked", 1);
			else if (selectedIndex == 3)
				PlayerPrefs.SetInt("UndeadUnlocked", 1);
			else if (selectedIndex == 4)
				PlayerPrefs.SetInt("MechUnlocked", 1);
			
			// Listeners of ChangeGold receive the negative price, for example -300 when buying a
			// second race.
			ChangeGold(-goldCostToBuy);
			// Hides the main menu's new-player race picker, then refreshes the locks and levels.
			MainMenu.instance.newPlayerSelectRace.SetActive(false);
			ComputeDisplay();
		}
		else
			notEnoughGold.SetActive(true);
	}

	public void ComputeDisplay()
	{
		// Each lock overlay stays visible only while its race's flag is 0.
		MarshLockButton.SetActive(PlayerPrefs.GetInt("MarshUnlocked") == 0);
		GiantsLockButton.SetActive(PlayerPrefs.GetInt("GiantsUnlocked") == 0);
		MagmaLockButton.SetActive(PlayerPrefs.GetInt("MagmaUnlocked") == 0);
		UndeadLockButton.SetActive(PlayerPrefs.GetInt("UndeadUnlocked") == 0);
		MechLockButton.SetActive(PlayerPrefs.GetInt("MechUnlocked") == 0);
		
		MarshLevel.text = SaveLoadHandler.instance.data.CountMarsh().ToString();
		MagmaLevel.text = SaveLoadHandler.instance.data.CountMagma().ToString();
		UndeadLevel.text = SaveLoadHandler.instance.data.CountUndead().ToString();
		GiantLevel.text = SaveLoadHandler.instance.data.CountGiants().ToString();
		MechLevel.text = SaveLoadHandler.instance.data.CountMech().ToString();
		
		ComputeTalentCount();
	}
	/// <summary>
	/// Shows, for each race and branch, how many entries in the saved talent list are true; for
	/// example, a list of true, false, true shows 2.
	/// </summary>
	public void ComputeTalentCount()
	{
		GiantAttack.text = SaveLoadHandler.instance.data.GiantsAttackTalents.FindAll((bool x) => x == true).Count.ToString();
		GiantSurvival.text = SaveLoadHandler.instance.data.GiantsSurvivalTalents.FindAll((bool x) => x == true).Count.ToString();
		GiantFort.text = SaveLoadHandler.instance.data.GiantsFortificationTalents.FindAll((bool x) => x == true).Count.ToString();

		MarshAttack.text = SaveLoadHandler.instance.data.MarshAttackTalents.FindAll((bool x) => x == true).Count.ToString();
		MarshSurvival.text = SaveLoadHandler.instance.data.MarshSurvivalTalents.FindAll((bool x) => x == true).Count.ToString();
		MarshFort.text = SaveLoadHandler.instance.data.MarshFortificationTalents.FindAll((bool x) => x == true).Count.ToString();

		MagmaAttack.text = SaveLoadHandler.instance.data.MagmaAttackTalents.FindAll((bool x) => x == true).Count.ToString();
		MagmaSurvival.text = SaveLoadHandler.instance.data.MagmaSurvivalTalents.FindAll((bool x) => x == true).Count.ToString();
		MagmaFort.text = SaveLoadHandler.instance.data.MagmaFortificationTalents.FindAll((bool x) => x == true).Count.ToString();

		UndeadAttack.text = SaveLoadHandler.instance.data.UndeadAttackTalents.FindAll((bool x) => x == true).Count.ToString();
		UndeadSurvival.text = SaveLoadHandler.instance.data.UndeadSurvivalTalents.FindAll((bool x) => x == true).Count.ToString();
		UndeadFort.text = SaveLoadHandler.instance.data.UndeadFortificationTalents.FindAll((bool x) => x == true).Count.ToString();

		MechAttack.text = SaveLoadHandler.instance.data.MechAttackTalents.FindAll((bool x) => x == true).Count.ToString();
		MechSurvival.text = SaveLoadHandler.instance.data.MechSurvivalTalents.FindAll((bool x) => x == true).Count.ToString();
		MechFort.text = SaveLoadHandler.instance.data.MechFortificationTalents.FindAll((bool x) => x == true).Count.ToString();
	}
}
