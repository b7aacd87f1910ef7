/*
 * Runs the undead fortification talent-tree panel: it redraws locked, greyed and owned nodes from
 * the saved UndeadFortificationTalents flags, lets the player pick a node, and spends gems to buy
 * it. Select records the node's position and its talent slot, ShowCost fills in the price, and
 * Evolve charges that price, sets the flag and redraws through UpdateTreeDisplay. Node positions
 * (Selectors, CostLabels, Locks, Inactive) and talent slots (flags, descriptions) are separate
 * numberings taken from scene object names, so Evolve depends on Select having run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UndeadEvolution_Fortification : MonoBehaviour 
{
	public GameObject NotEnoughGems;
	public UnityEngine.UI.Text Description;
	public GameObject EvolveButton;
	public System.Collections.Generic.List<GameObject> Selectors;
	public System.Collections.Generic.List<GameObject> CostLabels;
	public System.Collections.Generic.List<GameObject> Locks;
	public System.Collections.Generic.List<GameObject> Inactive;

	/// <summary>
	/// Talent slot of the current selection, used to index both descriptions and
	/// UndeadFortificationTalents; set only by Select.
	/// </summary>
	private int data = 0;
	private int selectedIndex = 0;
	/// <summary>
	/// Gem price last shown by ShowCost; Evolve compares against and deducts this value.
	/// </summary>
	public int selectedCost = 0;

	/// <summary>
	/// Redraws from the saved flags whenever the panel becomes active.
	/// </summary>
	void OnEnable()
	{
		UpdateTreeDisplay();
	}

	/// <summary>
	/// Indexed by talent slot, so these 18 entries must stay in the same order as
	/// UndeadFortificationTalents.
	/// </summary>
	public static string[] descriptions = new string[18]{
		"Increases building hit points by 5%.", 
		"Increases building armor by 5%." ,
		"Increases building hit points by 5%.",
		"Increases building hit points by 5%.",
		"Blight: Structures deal 1 damage to all living creatures every 5 seconds.",

		"Increases building hit points by 5%.", 
		"Evil Twin: Spawning creatures has a 5% chance to duplicate the creature.",
		"Increases building armor by 5%.",
		"Increases building hit points by 5%.",
		"Blight: Structures deal 1 damage to all living creatures every 5 seconds.",

		"Evil Twin: Spawning creatures has a 5% chance to duplicate the creature.",
		"Increases building hit points by 5%.",
		"Blight: Structures deal 2 damage to all living creatures every 5 seconds.",
		"Increases building hit points by 5%.",
		"Evil Twin: Spawning creatures has a 10% chance to duplicate the creature.",

		"Increases building armor by 5%.",
		"Increases building hit points by 10%.",
		"Army of the Dead: All creatures have a 5% chance to resurrect."
	};

	public void UpdateTreeDisplay()
	{
		// Runs first so the talent array exists before it is indexed below.
		SaveLoadHandler.instance.data.EnsureData();

		// Starts at 1, so Locks[0] is never re-locked and the first node always stays open.
		for (int i = 1; i < this.Locks.Count; i++) 
		{
			Locks[i].SetActive(true);
		}

		// Every node starts greyed; the checks below clear the grey on owned talents and the locks
		// on the nodes they lead to.
		for (int i = 0; i < this.Inactive.Count; i++) 
		{
			Inactive[i].SetActive(true);
		}


		// Slot and position differ: slot 2 un-greys Inactive[3] and opens Locks 5, 7 and 2, while
		// slot 3 un-greys Inactive[2].
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[0] == true)
		{
			Inactive[0].SetActive(false);
			Locks[1].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[1] == true)
		{
			Inactive[1].SetActive(false);
			Locks[3].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[2] == true)
		{
			Inactive[3].SetActive(false);
			Locks[5].SetActive(false);
			Locks[7].SetActive(false);
			Locks[2].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[3] == true)
		{
			Inactive[2].SetActive(false);
			Locks[4].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[4] == true)
		{
			Inactive[4].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[5] == true)
		{
			Inactive[5].SetActive(false);
			Locks[6].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[6] == true)
		{
			Inactive[6].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[7] == true)
		{
			Inactive[7].SetActive(false);
			Locks[8].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[8] == true)
		{
			Inactive[8].SetActive(false);
			Locks[10].SetActive(false);
			Locks[11].SetActive(false);
		}
		// Slots 9 and 10 both open Locks[15], so owning either one is enough.
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[9] == true)
		{
			Inactive[10].SetActive(false);
			Locks[9].SetActive(false);
			Locks[15].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[10] == true)
		{
			Inactive[11].SetActive(false);
			Locks[12].SetActive(false);
			Locks[15].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[11] == true)
		{
			Inactive[9].SetActive(false);
			Locks[14].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[12] == true)
		{
			Inactive[14].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[13] == true)
		{
			Inactive[12].SetActive(false);
			Locks[13].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[14] == true)
		{
			Inactive[13].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[15] == true)
		{
			Inactive[15].SetActive(false);
			Locks[16].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[16] == true)
		{
			Inactive[16].SetActive(false);
			Locks[17].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[17] == true)
		{
			Inactive[17].SetActive(false);
		}
	}

	/// <summary>
	/// The clicked object's name must be its node position and its parent's name its talent slot,
	/// both integers, or int.Parse throws; a child named 3 under a parent named 2 selects position
	/// 3, slot 2.
	/// </summary>
	public void Select(GameObject g)
	{
		int index = int.Parse(g.name);
		int talentIndex = int.Parse(g.transform.parent.gameObject.name);

		data = talentIndex;
		selectedIndex = index;
		
		for (int i = 0; i < CostLabels.Count; i++) 
		{
			CostLabels[i].SetActive(false);
		}

		for (int i = 0; i < Selectors.Count; i++) 
		{
			Selectors[i].SetActive(i == index);
		}
		
		Description.gameObject.transform.parent.gameObject.SetActive(true);
		Description.text = descriptions[data];
		EvolveButton.SetActive(false);

		// An owned talent shows its description but no price or Evolve button.
		if (SaveLoadHandler.instance.data.UndeadFortificationTalents[talentIndex])
		{
			return;
		}

		ShowCost(index);

		EvolveButton.SetActive(true);
	}

	/// <summary>
	/// GetUndeadTalentCost takes no argument, so the price does not depend on the chosen node;
	/// index only picks the label.
	/// </summary>
	public void ShowCost(int index)
	{
		CostLabels[index].SetActive(true);

		selectedCost = SaveLoadHandler.instance.data.GetUndeadTalentCost();

		CostLabels[index].GetComponentInChildren<UnityEngine.UI.Text>().text = selectedCost.ToString();
	}

	/// <summary>
	/// With 12 gems and a price of 5, gems drop to 7, the gem text and the Gems preference are
	/// updated, then the flag is set and the tree redrawn.
	/// </summary>
	public void Evolve()
	{
		// Too few gems only opens the NotEnoughGems notice and changes nothing.
		if (Currency.gems < selectedCost)
		{
			NotEnoughGems.SetActive(true);
			return;
		}
		
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt("Gems", Currency.gems);

		SaveLoadHandler.instance.data.UndeadFortificationTalents[data] = true;

		EvolveButton.SetActive(false);
		CostLabels[selectedIndex].SetActive(false);

		UpdateTreeDisplay();
	}
}
