/*
 * Runs the fortification talent tree, with talents numbered 0 to 17, against the saved
 * MechFortificationTalents flags. UpdateTreeDisplay redraws locks and dim overlays whenever the
 * panel is enabled or a talent is bought. Select parses the clicked node and its parent into
 * selectedIndex and data, shows the matching description and prices an unowned talent through
 * ShowCost. Evolve depends on those values from the latest Select; it pays in gems, flags the
 * talent and redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MechEvolution_Fortification : MonoBehaviour {

	public GameObject NotEnoughGems;

	public Text Description;
	public GameObject EvolveButton;
	
	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;
	
	public List<GameObject> Locks;
	public List<GameObject> Inactive;
	
	/// <summary>
	/// Talent number from the selected node's parent name; used for the description text and the
	/// saved flag.
	/// </summary>
	private int data;
	/// <summary>
	/// Node number from the selected object's name; picks which selector and cost label are shown.
	/// </summary>
	private int selectedIndex;
	
	/// <summary>
	/// Price shown in the cost label and later deducted by Evolve.
	/// </summary>
	public int selectedCost;
	
	/// <summary>
	/// One entry per talent number, 18 in all, read through data.
	/// </summary>
	public static string[] descriptions = new string[]{"Increases building hit points by 5%.",
		"Increases building armor by 5%.",
		"Increases building hit points by 5%.",
		"Increases building hit points by 5%.",
		"Power Source: Every 15 seconds, structures have a 4% chance to produce lightning.",
		"Increases building hit points by 5%.",
		"Repair Bot: Increase building regeneration by 15.",
		"Increases building armor by 5%.",
		"Increases building hit points by 5%.",
		"Power Source: Every 15 seconds, structures have a 4% chance to produce lightning.",
		"Repair Bot: Increase building regeneration by 15.",
		"Increases building hit points by 5%.",
		"Power Source: Every 15 seconds, structures have a 8% chance to produce lightning.",
		"Increases building hit points by 5%.",
		"Repair Bot: Increase building regeneration by 30.",
		"Increases building armor by 5%.",
		"Increases building hit points by 10%.",
		"Spare Parts: When your creatures die, you receive 1 gold."};
	
	void OnEnable()
	{
		UpdateTreeDisplay();
	}
	
	public void UpdateTreeDisplay()
	{
		SaveLoadHandler.instance.data.EnsureData();

		// Starting from index 1 leaves Locks[0] as the scene sets it; every other lock and every
		// overlay is re-enabled here so previously cleared nodes do not stay open by mistake.
		for(int h = 1; h < Locks.Count; h++)
			Locks[h].SetActive(true);
		
		for(int h = 0; h < Inactive.Count; h++)
			Inactive[h].SetActive(true);
		
		// Owned flags switch off overlays and locks; the Inactive index can differ from the talent
		// number, as with talents 2 and 3, which swap Inactive[3] and Inactive[2].
		if(SaveLoadHandler.instance.data.MechFortificationTalents[0])
		{
			Inactive[0].SetActive(false);
			Locks[1].SetActive(false);
		} 
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[1])
		{
			Inactive[1].SetActive(false);
			Locks[3].SetActive(false);
		} 
		
		// Owning talent 2 opens three nodes at once: Locks[5], Locks[7] and Locks[2].
		if(SaveLoadHandler.instance.data.MechFortificationTalents[2])
		{
			Inactive[3].SetActive(false);
			Locks[5].SetActive(false);
			Locks[7].SetActive(false);
			Locks[2].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[3])
		{
			Inactive[2].SetActive(false);
			Locks[4].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[4])
		{
			Inactive[4].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[5])
		{
			Inactive[5].SetActive(false);
			Locks[6].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[6])
		{
			Inactive[6].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[7])
		{
			Inactive[7].SetActive(false);
			Locks[8].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[8])
		{
			Inactive[8].SetActive(false);
			Locks[10].SetActive(false);
			Locks[11].SetActive(false);
		}
		
		// Talents 9 and 10 both clear Locks[15], so owning either one opens that node.
		if(SaveLoadHandler.instance.data.MechFortificationTalents[9])
		{
			Inactive[10].SetActive(false);
			Locks[9].SetActive(false);
			Locks[15].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechFortificationTalents[10])
		{
			Inactive[11].SetActive(false);
			Locks[12].SetActive(false);
			Locks[15].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[11])
		{
			Inactive[9].SetActive(false);
			Locks[14].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[12])
		{
			Inactive[14].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[13])
		{
			Inactive[12].SetActive(false);
			Locks[13].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[14])
		{
			Inactive[13].SetActive(false);
		}

		if(SaveLoadHandler.instance.data.MechFortificationTalents[15])
		{
			Inactive[15].SetActive(false);
			Locks[16].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[16])
		{
			Inactive[16].SetActive(false);
			Locks[17].SetActive(false);
		}
		
		if(SaveLoadHandler.instance.data.MechFortificationTalents[17])
		{
			Inactive[17].SetActive(false);
		}
	}
	
	public void Select(GameObject g)
	{
		// The node and its parent must have numeric names; e.g. a node "7" under parent "3" lights
		// Selectors[7], shows descriptions[3] and looks up flag 3.
		int index = int.Parse (g.name);
		
		int branch = int.Parse (g.transform.parent.gameObject.name);
		data = branch;
		
		selectedIndex = index;
		
		// Clears all cost labels so a previous selection's price does not remain visible.
		for (int i = 0; i < CostLabels.Count; i++)
			CostLabels [i].SetActive (false);
		
		for (int i = 0; i < Selectors.Count; i++)
			Selectors [i].SetActive (i == index);
		
		Description.gameObject.transform.parent.gameObject.SetActive (true);

		Description.text = descriptions [data];

		// The button starts hidden and is shown again only when the talent is not yet owned.
		EvolveButton.SetActive (false);
		if (!SaveLoadHandler.instance.data.MechFortificationTalents [branch]) 
		{
			ShowCost (index);
			EvolveButton.SetActive (true);
		}
	}
	
	public void ShowCost(int index)
	{
		CostLabels [index].SetActive (true);
		// The same cost call is used for every node, with no talent index passed.
		selectedCost = SaveLoadHandler.instance.data.GetMechTalentCost ();
		
		CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString ();
	}
	
	public void Evolve()
	{
		// Not enough gems: show the warning and stop before any state changes.
		if(Currency.gems < selectedCost)
		{
			NotEnoughGems.SetActive(true);
			return;
		}
		
		// The deduction is mirrored in the on-screen gem text and in PlayerPrefs under "Gems".
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt("Gems", Currency.gems);
		
		// Uses the talent number saved by Select, not the node number.
		SaveLoadHandler.instance.data.MechFortificationTalents[data] = true;
		
		EvolveButton.SetActive(false);
		CostLabels[selectedIndex].SetActive(false);
		// Hides the purchase UI for this node, then redraws so the talent's children unlock.
		UpdateTreeDisplay();
		
	}
}
