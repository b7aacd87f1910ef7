/*
 * Sells gold upgrades for the marsh creatures: SelectUpgrade stores an index and shows its price,
 * and Upgrade charges that price and bumps the matching static counter or flag.
 */
using UnityEngine;

public class Upgrades : MonoBehaviour 
{
	/// <summary>
	/// Indexed by upgrade index; entries 0–11 match the branches in Upgrade, and choosing 12
	/// charges 0 and changes nothing.
	/// </summary>
	public static int[] GoldCost = {25, 20, 50, 55, 45, 400, 40, 40, 25, 50, 35, 300, 0};
	/// <summary>
	/// Static, so the selection is shared by every Upgrades component.
	/// </summary>
	public static int selectedIndex = 0;
	public UnityEngine.UI.Text upgradeCost;
	public 	GameObject confirmDialog;
	
	public void SelectUpgrade(int index)
	{
		selectedIndex = index;
		upgradeCost.text = GoldCost[index].ToString();
	}
	
	/// <summary>
	/// Returns silently when gold is short. With 30 gold, index 0 (cost 25) leaves 5, written to
	/// both the gold text and playerGold; index 5 turns on Marsh_03_Venom instead of counting.
	/// </summary>
	public void Upgrade()
	{
		if (GoldCost[selectedIndex] > GameEngine.playerGold)
		{
			return;
		}
		
		GameEngine.instance.goldText.text = (GameEngine.playerGold - GoldCost[selectedIndex]).ToString();
		GameEngine.playerGold -= GoldCost[selectedIndex];
		confirmDialog.SetActive(false);

		if (selectedIndex == 0)
		{
			Marsh_01_SummonRate = Marsh_01_SummonRate + 1;
		}
		else if (selectedIndex == 1)
		{
			Marsh_01_Attack = Marsh_01_Attack + 1;
		}
		else if (selectedIndex == 2)
		{
			Marsh_02_SummonRate = Marsh_02_SummonRate + 1;
		}
		else if (selectedIndex == 3)
		{
			Marsh_02_HitPoints = Marsh_02_HitPoints + 1;
		}
		else if (selectedIndex == 4)
		{
			Marsh_03_HitPoints = Marsh_03_HitPoints + 1;
		}
		else if (selectedIndex == 5)
		{
			Marsh_03_Venom = true;
		}
		else if (selectedIndex == 6)
		{
			Marsh_04_HitPoints = Marsh_04_HitPoints + 1;
		}
		else if (selectedIndex == 7)
		{
			Marsh_04_SummonRate = Marsh_04_SummonRate + 1;
		}
		else if (selectedIndex == 8)
		{
			Marsh_04_Attack = Marsh_04_Attack + 1;
		}
		else if (selectedIndex == 9)
		{
			Marsh_05_HitPoints = Marsh_05_HitPoints + 1;
		}
		else if (selectedIndex == 10)
		{
			Marsh_05_Attack = Marsh_05_Attack + 1;
		}
		else if (selectedIndex == 11)
		{
			Marsh_05_SummonToad = true;
		}
	}

	/// <summary>
	/// Counters grow by one per purchase with no cap; the two bools only ever turn on.
	/// </summary>
	public static int Marsh_01_SummonRate = 0;
	public static int Marsh_01_Attack = 0;
	public static int Marsh_02_SummonRate = 0;
	public static int Marsh_02_HitPoints = 0;
	public static int Marsh_03_HitPoints = 0;
	public static bool Marsh_03_Venom = false;
	public static int Marsh_04_HitPoints = 0;
	public static int Marsh_04_SummonRate = 0;
	public static int Marsh_04_Attack = 0;
	public static int Marsh_05_HitPoints = 0;
	public static int Marsh_05_Attack = 0;
	public static bool Marsh_05_SummonToad = false;
}
