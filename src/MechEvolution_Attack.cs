/*
 * Drives the attack talent tree panel, with talents numbered 0 to 17, from the saved
 * MechAttackTalents flags. OnEnable and each purchase rebuild the node visuals through
 * UpdateTreeDisplay. A node click goes to Select, which stores the clicked node in selectedIndex
 * and its talent number in data, shows the description and, for an unowned talent, calls ShowCost
 * to fill selectedCost. Evolve reads those three fields, so it needs a prior Select; it charges
 * gems, sets the talent flag and redraws the tree.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MechEvolution_Attack : MonoBehaviour {

	public GameObject NotEnoughGems;

	public Text Description;
	public GameObject EvolveButton;

	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;

	public List<GameObject> Locks;
	public List<GameObject> Inactive;

	/// <summary>
	/// Talent number of the last selected node, parsed from its parent's name; it indexes
	/// descriptions and MechAttackTalents.
	/// </summary>
	private int data;
	/// <summary>
	/// Node number parsed from the clicked object's own name; it indexes Selectors and CostLabels.
	/// </summary>
	private int selectedIndex;

	/// <summary>
	/// Gem price set by ShowCost and charged by Evolve; it keeps its last value when Select skips
	/// ShowCost for an owned talent.
	/// </summary>
	public int selectedCost;

	/// <summary>
	/// Indexed by talent number (the parent object's name), not by node number.
	/// </summary>
	public static string[] descriptions = new string[]{"Increases damage by 5%.",
		"Critical Strike: Gives a 5% chance to deal double damage on an attack."
		,"Increases damage by 5%.",
		"Increases damage by 10%.",
		"Voltage: Critical strikes return life equal to 5% of damage dealt.",
		"Increases Critical Strike chance by 10%.",
		"Energy: When mechs die, they have a 4% chance to summon 1 amplification lightning.",
		"Increases Critical Strike chance by 5%.",
		"Increases damage by 5%.",
		"Voltage: Critical strikes return life equal to 5% of damage dealt.",
		"Energy: When mechs die, they have a 4% chance to summon 1 amplification lightning.",
		"Increases Critical Strike chance by 5%.",
		"Voltage: Critical strikes return life equal to 10% of damage dealt.",
		"Increases damage by 5%.",
		"Energy: When mechs die, they have a 8% chance to summon 1 amplification lightning.",
		"Increases Critical Strike chance by 5%.",
		"Increases damage by 10%.",
		"Counterstrike: When mechs are critically hit, they gain 2% critical strike chance."};

	void OnEnable()
	{
		UpdateTreeDisplay();
	}

	public void UpdateTreeDisplay()
	{
		SaveLoadHandler.instance.data.EnsureData();

		// Turns every lock and dim overlay back on before unlocking from the flags, so the result
		// depends only on current data; Locks[0] is outside this loop and keeps its scene state.
		for(int h = 1; h < Locks.Count; h++)
			Locks[h].SetActive(true);

		for(int h = 0; h < Inactive.Count; h++)
			Inactive[h].SetActive(true);

		// Each owned talent clears its own Inactive overlay and the Locks of the nodes it opens.
		// The Inactive index does not always match the talent number: talent 2 clears Inactive[3]
		// and talent 3 clears Inactive[2].
		if(SaveLoadHandler.instance.data.MechAttackTalents[0])
		{
			Inactive[0].SetActive(false);
			Locks[1].SetActive(false);
		} 

		if(SaveLoadHandler.instance.data.MechAttackTalents[1])
		{
			Inactive[1].SetActive(false);
			Locks[3].SetActive(false);
		} 

		if(SaveLoadHandler.instance.data.MechAttackTalents[2])
		{
			Inactive[3].SetActive(false);
			Locks[5].SetActive(false);
			Locks[7].SetActive(false);
			Locks[2].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[3])
		{
			Inactive[2].SetActive(false);
			Locks[4].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[4])
		{
			Inactive[4].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[5])
		{
			Inactive[5].SetActive(false);
			Locks[6].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[6])
		{
			Inactive[6].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[7])
		{
			Inactive[7].SetActive(false);
			Locks[8].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[8])
		{
			Inactive[8].SetActive(false);
			Locks[10].SetActive(false);
			Locks[11].SetActive(false);
		}

		// Locks[15] opens when either talent 9 or talent 10 is owned.
		if(SaveLoadHandler.instance.data.MechAttackTalents[9])
		{
			Inactive[10].SetActive(false);
			Locks[9].SetActive(false);
			Locks[15].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[10])
		{
			Inactive[11].SetActive(false);
			Locks[12].SetActive(false);
			Locks[15   ].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[11])
		{
			Inactive[9].SetActive(false);
			Locks[14].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[12])
		{
			Inactive[14].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[13])
		{
			Inactive[12].SetActive(false);
			Locks[13].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[14])
		{
			Inactive[13].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[15])
		{
			Inactive[15].SetActive(false);
			Locks[16].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[16])
		{
			Inactive[16].SetActive(false);
			Locks[17].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechAttackTalents[17])
		{
			Inactive[17].SetActive(false);
		}
	}

	public void Select(GameObject g)
	{
		// Both names must parse as integers or int.Parse throws. Example: a node named 4 under a
		// parent named 2 highlights Selectors[4], shows descriptions[2] and checks talent 2.
		int index = int.Parse (g.name);

		int branch = int.Parse (g.transform.parent.gameObject.name);
		data = branch;

		selectedIndex = index;

		// Hides every cost label first so only the newly selected node can show a price.
		for (int i = 0; i < CostLabels.Count; i++)
			CostLabels [i].SetActive (false);

		for (int i = 0; i < Selectors.Count; i++)
			Selectors [i].SetActive (i == index);

		Description.gameObject.transform.parent.gameObject.SetActive (true);

		Description.text = descriptions [data];

		// An owned talent leaves the button hidden and shows no cost, so only unowned talents can
		// be bought.
		EvolveButton.SetActive (false);
		if (!SaveLoadHandler.instance.data.MechAttackTalents [branch]) 
		{
			ShowCost (index);
			EvolveButton.SetActive (true);
		}
	}

	public void ShowCost(int index)
	{
		CostLabels [index].SetActive (true);
		// The price comes from the save data with no talent argument, so at any moment each node
		// shows the same cost.
		selectedCost = SaveLoadHandler.instance.data.GetMechTalentCost ();

		CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString ();
	}

	public void Evolve()
	{
		// When short, only the warning panel appears; gems, flags and selection stay unchanged.
		if(Currency.gems < selectedCost)
		{
			NotEnoughGems.SetActive(true);
			return;
		}

		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		// Stores the reduced total under the PlayerPrefs key Gems straight after deducting it.
		PlayerPrefs.SetInt("Gems", Currency.gems);

		// Marks the talent recorded by Select; the redraw below then opens that talent's child
		// nodes.
		SaveLoadHandler.instance.data.MechAttackTalents[data] = true;

		EvolveButton.SetActive(false);
		CostLabels[selectedIndex].SetActive(false);
		UpdateTreeDisplay();

	}
}
