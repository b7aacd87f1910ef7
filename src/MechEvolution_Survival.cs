/*
 * Manages the survival talent tree, with talents numbered 0 to 17, using the MechSurvivalTalents
 * flags in the save data. Enabling the panel or buying a talent calls UpdateTreeDisplay, which
 * rebuilds every lock and overlay from those flags. A node click reaches Select, which keeps the
 * node number and talent number and, if the talent is unowned, asks ShowCost for the price. Evolve
 * relies on that earlier Select, spending gems, setting the flag and refreshing the tree.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MechEvolution_Survival : MonoBehaviour {

	public GameObject NotEnoughGems;

	public Text Description;
	public GameObject EvolveButton;
	
	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;
	
	public List<GameObject> Locks;
	public List<GameObject> Inactive;
	
	/// <summary>
	/// Talent number parsed from the parent object's name during Select.
	/// </summary>
	private int data;
	/// <summary>
	/// Node number parsed from the clicked object's name during Select.
	/// </summary>
	private int selectedIndex;
	
	/// <summary>
	/// Cost stored by ShowCost for Evolve to compare against and deduct.
	/// </summary>
	public int selectedCost;
	
	/// <summary>
	/// Looked up by talent number; it covers talents 0 to 17.
	/// </summary>
	public static string[] descriptions = new string[]{"Increases creature hit points by 5%.", 
		"Increases creature hit points by 20.",
		"Increases creature hit points by 5%.",
		"Increases creature hit points by 5%.",
		"Sharp Armor: Returns 2% of damage taken to the attacker.",
		"Increases creature hit points by 40.",
		"Shockwave: Upon dying, reduce all nearby enemies armor by 5%.",
		"Increases creature hit points by 20.",
		"Increases creature hit points by 5%.",
		"Sharp Armor: Returns 2% of damage taken to the attacker.",
		"Shockwave: Upon dying, reduce all nearby enemies armor by 5%.",
		"Increases creature hit points by 20.",
		"Sharp Armor: Returns 4% of damage taken to the attacker.",
		"Increases creature hit points by 5%.",
		"Shockwave: Upon dying, reduce all nearby enemies armor by 10%.",
		"Increases creature hit points by 20.",
		"Increases creature hit points by 5%.",
		"Space Mechs: Every 30 seconds, one mech structure will call down a space mech."};
	
	void OnEnable()
	{
		UpdateTreeDisplay();
	}
	
	public void UpdateTreeDisplay()
	{
		SaveLoadHandler.instance.data.EnsureData();

		// Resets the locks from index 1 onward and every overlay, then clears only those the flags
		// justify; Locks[0] is left as the scene sets it.
		for(int h = 1; h < Locks.Count; h++)
			Locks[h].SetActive(true);
		
		for(int h = 0; h < Inactive.Count; h++)
			Inactive[h].SetActive(true);
		
		// An owned flag clears an Inactive overlay and opens the dependent Locks; the mapping is
		// not one to one, since talent 2 clears Inactive[3] and talent 3 clears Inactive[2].
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[0])
		{
			Inactive[0].SetActive(false);
			Locks[1].SetActive(false);
		} 
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[1])
		{
			Inactive[1].SetActive(false);
			Locks[3].SetActive(false);
		} 
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[2])
		{
			Inactive[3].SetActive(false);
			Locks[5].SetActive(false);
			Locks[7].SetActive(false);
			Locks[2].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[3])
		{
			Inactive[2].SetActive(false);
			Locks[4].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[4])
		{
			Inactive[4].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[5])
		{
			Inactive[5].SetActive(false);
			Locks[6].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[6])
		{
			Inactive[6].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[7])
		{
			Inactive[7].SetActive(false);
			Locks[8].SetActive(false);
		}
		
		// Talent 8 opens two children, Locks[10] and Locks[11].
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[8])
		{
			Inactive[8].SetActive(false);
			Locks[10].SetActive(false);
			Locks[11].SetActive(false);
		}
		
		// Locks[15] has two parents here, talents 9 and 10; either being owned opens it.
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[9])
		{
			Inactive[10].SetActive(false);
			Locks[9].SetActive(false);
			Locks[15].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[10])
		{
			Inactive[11].SetActive(false);
			Locks[12].SetActive(false);
			Locks[15   ].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[11])
		{
			Inactive[9].SetActive(false);
			Locks[14].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[12])
		{
			Inactive[14].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[13])
		{
			Inactive[12].SetActive(false);
			Locks[13].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[14])
		{
			Inactive[13].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[15])
		{
			Inactive[15].SetActive(false);
			Locks[16].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[16])
		{
			Inactive[16].SetActive(false);
			Locks[17].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechSurvivalTalents[17])
		{
			Inactive[17].SetActive(false);
		}
	}
	
	public void Select(GameObject g)
	{
		// Throws if either name is not an integer. Example: node "5" under parent "1" shows
		// Selectors[5] and descriptions[1] and tests MechSurvivalTalents[1].
		int index = int.Parse (g.name);
		
		int branch = int.Parse (g.transform.parent.gameObject.name);
		data = branch;
		
		selectedIndex = index;

		// Only the current node's cost label may show, so all are hidden first.
		for (int i = 0; i < CostLabels.Count; i++)
			CostLabels [i].SetActive (false);
		
		for (int i = 0; i < Selectors.Count; i++)
			Selectors [i].SetActive (i == index);
		
		Description.gameObject.transform.parent.gameObject.SetActive (true);
		
		Description.text = descriptions [data];
		
		// For an owned talent the button stays off and no cost is set.
		EvolveButton.SetActive (false);
		if (!SaveLoadHandler.instance.data.MechSurvivalTalents [branch]) 
		{
			ShowCost (index);
			EvolveButton.SetActive (true);
		}
	}
	
	public void ShowCost(int index)
	{
		CostLabels [index].SetActive (true);
		// The save data gives one price for all nodes, with no talent argument.
		selectedCost = SaveLoadHandler.instance.data.GetMechTalentCost ();
		
		CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString ();
	}
	
	public void Evolve()
	{
		// A shortfall opens the warning panel and returns without charging or flagging.
		if(Currency.gems < selectedCost)
		{
			NotEnoughGems.SetActive(true);
			return;
		}
		
		// Deducts the gems, updates the on-screen count and saves the total under PlayerPrefs key
		// Gems.
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt("Gems", Currency.gems);
		
		// Sets the flag for the talent that Select recorded in data.
		SaveLoadHandler.instance.data.MechSurvivalTalents[data] = true;
		
		EvolveButton.SetActive(false);
		CostLabels[selectedIndex].SetActive(false);
		// Redrawing after the flag is set opens this talent's child nodes.
		UpdateTreeDisplay();
	}
}
