/*
 * Runs the Giants attack talent tree: it shows which of the 18 talents are owned and which nodes
 * are still locked, and lets the player buy the selected talent with gems. Ownership lives in
 * SaveLoadHandler.instance.data.GiantsAttackTalents, indexed by talent number. Select must run
 * before Evolve, because it records the talent index and node index that Evolve uses, and ShowCost
 * sets the price. Each purchase ends in UpdateTreeDisplay, which redraws the tree from the saved
 * flags.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GiantEvolution_Attack : MonoBehaviour 
{
	public GameObject NotEnoughGems;
	public Text Description;
	public GameObject EvolveButton;
	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;
	public List<GameObject> Locks;
	/// <summary>
	/// Dim overlays for talents not yet owned; the overlay index does not always equal the talent
	/// index (talent 2 clears overlay 3, and talent 3 clears overlay 2).
	/// </summary>
	public List<GameObject> Inactive;

	/// <summary>
	/// Talent index of the current selection, parsed from the parent object's name.
	/// </summary>
	private int data;
	/// <summary>
	/// Index of the clicked node among Selectors and CostLabels, parsed from the node's own name.
	/// </summary>
	private int selectedIndex;
	public int selectedCost;

	/// <summary>
	/// Text for each talent index from 0 to 17, shown by Select.
	/// </summary>
	public static string[] descriptions =
	{
		"Increases damage by 5%.",
		"Critical Strike: Gives a 5% chance to deal double damage on an attack.",
		"Increases damage by 5%.",
		"Increases damage by 10%.",
		"Increases armor penetration by 10%.",
		"Increases Critical Strike chance by 10%.",
		"Gives a 10% chance on attack to stun the target for 0.25 seconds.",
		"Increases Critical Strike chance by 5%.",
		"Increases damage by 5%.",
		"Increases armor penetration by 5%.",
		"Gives a 5% chance on attack to stun the target for 0.25 seconds.",
		"Increases Critical Strike chance by 5%.",
		"Increases armor penetration by 10%.",
		"Increases damage by 5%.",
		"Gives a 10% chance on attack to stun the target for 0.25 seconds.",
		"Increases Critical Strike chance by 5%.",
		"Increases damage by 10%.",
		"Enraged: While below 40% life, your creatures will gain 10% armor and 25% Critical Strike chance."
	};
	
	void OnEnable () 
	{
		UpdateTreeDisplay();
	}

	public void UpdateTreeDisplay()
	{
		SaveLoadHandler.instance.data.EnsureData();
		
		// Starts from everything locked and dimmed; lock 0 is never set here, so the first node
		// always stays open.
		for (int i = 1; i < Locks.Count; i ++)
			Locks[i].SetActive(true);
		
		for (int i = 0; i < Inactive.Count; i ++)
			Inactive[i].SetActive(true);

		// Each owned talent clears its own overlay and unlocks the nodes after it; for example,
		// owning talent 2 opens locks 2, 5 and 7.
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[0])
		{
			Inactive[0].SetActive(false);
			Locks[1].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[1])
		{
			Inactive[1].SetActive(false);
			Locks[3].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[2])
		{
			Inactive[3].SetActive(false);
			Locks[5].SetActive(false);
			Locks[7].SetActive(false);
			Locks[2].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[3])
		{
			Inactive[2].SetActive(false);
			Locks[4].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[4])
		{
			Inactive[4].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[5])
		{
			Inactive[5].SetActive(false);
			Locks[6].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[6])
		{
			Inactive[6].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[7])
		{
			Inactive[7].SetActive(false);
			Locks[8].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[8])
		{
			Inactive[8].SetActive(false);
			Locks[10].SetActive(false);
			Locks[11].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[9])
		{
			// Lock 15 opens if either talent 9 or talent 10 is owned.
			Inactive[10].SetActive(false);
			Locks[9].SetActive(false);
			Locks[15].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[10])
		{
			Inactive[11].SetActive(false);
			Locks[12].SetActive(false);
			Locks[15].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[11])
		{
			Inactive[9].SetActive(false);
			Locks[14].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[12])
		{
			Inactive[14].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[13])
		{
			Inactive[12].SetActive(false);
			Locks[13].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[14])
		{
			Inactive[13].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[15])
		{
			Inactive[15].SetActive(false);
			Locks[16].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[16])
		{
			Inactive[16].SetActive(false);
			Locks[17].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[17])
			Inactive[17].SetActive(false);
	}

	public void Select(GameObject g)
	{
		
		// Both names must parse as integers or int.Parse throws; the node's name indexes Selectors
		// and CostLabels, while its parent's name indexes talents.
		int index = int.Parse(g.name);
		
		int talentIndex = int.Parse(g.transform.parent.gameObject.name);
		data = talentIndex;
		selectedIndex = index;
		for (int i = 0; i < CostLabels.Count; i ++)
			CostLabels[i].SetActive(false);
		// Highlights only the clicked node.
		for (int i = 0; i < Selectors.Count; i ++)
			Selectors[i].SetActive(i == index);
		Description.gameObject.transform.parent.gameObject.SetActive(true);
		Description.text = descriptions[data];
		EvolveButton.SetActive(false);
		// An owned talent shows its description but no cost and no Evolve button.
		if (SaveLoadHandler.instance.data.GiantsAttackTalents[talentIndex])
			return;
		ShowCost(index);
		EvolveButton.SetActive(true);
	}

	public void ShowCost(int index)
	{
		CostLabels[index].SetActive(true);
		// GetGiantTalentCost takes no node argument, so the price is the same for whichever node
		// is selected at that moment.
		selectedCost = SaveLoadHandler.instance.data.GetGiantTalentCost();
		CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString();
	}

	public void Evolve()
	{
		// On success, gems are deducted, displayed and stored under the Gems key, then the talent
		// flag is set in the shared save data and the tree is redrawn.
		if (Currency.gems >= selectedCost)
		{
			Currency.gems -= selectedCost;
			Currency.instance.gemsText.text = Currency.gems.ToString();
			PlayerPrefs.SetInt("Gems",Currency.gems);
			SaveLoadHandler.instance.data.GiantsAttackTalents[data] = true;
			EvolveButton.SetActive(false);
			CostLabels[selectedIndex].SetActive(false);
			UpdateTreeDisplay();
		}
		else
		{
			NotEnoughGems.SetActive(true);
		}
	}
}
