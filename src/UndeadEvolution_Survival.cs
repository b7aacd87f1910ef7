/*
 * Handles the undead survival talent tree the same way: UpdateTreeDisplay greys and locks nodes
 * from the saved UndeadSurvivalTalents flags, Select picks a node and shows its description,
 * ShowCost prices it, and Evolve pays in gems, marks the talent owned and redraws. Selection state
 * lives in data (talent slot), selectedIndex (node position) and selectedCost, all written by
 * Select or ShowCost before Evolve reads them. Talent slots and node positions are distinct
 * numberings read from the scene object names.
 */
using UnityEngine;
using UnityEngine.UI;

public class UndeadEvolution_Survival : MonoBehaviour 
{
	public GameObject NotEnoughGems;
	public UnityEngine.UI.Text Description;
	public GameObject EvolveButton;
	public System.Collections.Generic.List<GameObject> Selectors;
	public System.Collections.Generic.List<GameObject> CostLabels;
	public System.Collections.Generic.List<GameObject> Locks;
	public System.Collections.Generic.List<GameObject> Inactive;

	/// <summary>
	/// Talent slot chosen by Select; indexes descriptions and UndeadSurvivalTalents.
	/// </summary>
	private int data = 0;
	private int selectedIndex = 0;
	/// <summary>
	/// Price written by ShowCost and spent by Evolve.
	/// </summary>
	public int selectedCost = 0;
	
	/// <summary>
	/// Keeps the tree current each time the panel is shown.
	/// </summary>
	void OnEnable()
	{
		UpdateTreeDisplay();
	}
	
	/// <summary>
	/// One description per talent slot, in the same order as UndeadSurvivalTalents.
	/// </summary>
	public static string[] descriptions = new string[18]{
		"Increases creature hit points by 5%.",
		"Increases creature hit points by 25.",
		"Increases creature hit points by 5%.",
		"Increases creature hit points by 5%.",
		"Life Steal: attacks return life equal to 2% of damage dealt.",
		
		"Increases creature hit points by 50.",
		"Increases regeneration by 6.",
		"Increases creature hit points by 25.",
		"Increases creature hit points by 5%.",
		"Life Steal: attacks return life equal to 2% of damage dealt.",

		"Increases regeneration by 6.",
		"Increases creature hit points by 25.",
		"Life Steal: attacks return life equal to 4% of damage dealt.",
		"Increases creature hit points by 5%.",
		"Increases regeneration by 12.",
		
		"Increases creature hit points by 25.",
		"Increases creature hit points by 5%.",
		"Demon: When your creatures are attacked and below 1/3 life, they have a 10% chance to gain demon strength."
	};

	public void UpdateTreeDisplay()
	{
		// Makes sure the talent flags exist before they are read.
		SaveLoadHandler.instance.data.EnsureData();
		
		// Locks[0] is skipped, so the first node can always be chosen.
		for (int i = 1; i < this.Locks.Count; i++) 
		{
			Locks[i].SetActive(true);
		}
		
		for (int i = 0; i < this.Inactive.Count; i++) 
		{
			Inactive[i].SetActive(true);
		}
		
		
		// An owned slot un-greys its own node and opens its children; for example slot 8 un-greys
		// Inactive[8] and opens Locks 10 and 11.
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[0] == true)
		{
			Inactive[0].SetActive(false);
			Locks[1].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[1] == true)
		{
			Inactive[1].SetActive(false);
			Locks[3].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[2] == true)
		{
			Inactive[3].SetActive(false);
			Locks[5].SetActive(false);
			Locks[7].SetActive(false);
			Locks[2].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[3] == true)
		{
			Inactive[2].SetActive(false);
			Locks[4].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[4] == true)
		{
			Inactive[4].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[5] == true)
		{
			Inactive[5].SetActive(false);
			Locks[6].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[6] == true)
		{
			Inactive[6].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[7] == true)
		{
			Inactive[7].SetActive(false);
			Locks[8].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[8] == true)
		{
			Inactive[8].SetActive(false);
			Locks[10].SetActive(false);
			Locks[11].SetActive(false);
		}
		// Locks[15] opens after either slot 9 or slot 10.
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[9] == true)
		{
			Inactive[10].SetActive(false);
			Locks[9].SetActive(false);
			Locks[15].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[10] == true)
		{
			Inactive[11].SetActive(false);
			Locks[12].SetActive(false);
			Locks[15].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[11] == true)
		{
			Inactive[9].SetActive(false);
			Locks[14].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[12] == true)
		{
			Inactive[14].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[13] == true)
		{
			Inactive[12].SetActive(false);
			Locks[13].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[14] == true)
		{
			Inactive[13].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[15] == true)
		{
			Inactive[15].SetActive(false);
			Locks[16].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[16] == true)
		{
			Inactive[16].SetActive(false);
			Locks[17].SetActive(false);
		}
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[17] == true)
		{
			Inactive[17].SetActive(false);
		}
	}
	
	/// <summary>
	/// Both names are parsed as integers: the clicked object's name gives the node position, its
	/// parent's name the talent slot.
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
		
		// Already-owned talents stop here, leaving the cost label and Evolve button hidden.
		if (SaveLoadHandler.instance.data.UndeadSurvivalTalents[talentIndex])
		{
			return;
		}
		
		ShowCost(index);
		
		EvolveButton.SetActive(true);
	}
	
	/// <summary>
	/// The price is the same whichever node is chosen, since GetUndeadTalentCost takes no index.
	/// </summary>
	public void ShowCost(int index)
	{
		CostLabels[index].SetActive(true);
		
		selectedCost = SaveLoadHandler.instance.data.GetUndeadTalentCost();
		
		CostLabels[index].GetComponentInChildren<UnityEngine.UI.Text>().text = selectedCost.ToString();
	}
	
	/// <summary>
	/// Deducts gems, shows and stores the new total under Gems, flags the talent and redraws; 20
	/// gems at a price of 8 leave 12.
	/// </summary>
	public void Evolve()
	{
		// A short balance only shows NotEnoughGems.
		if (Currency.gems < selectedCost)
		{
			NotEnoughGems.SetActive(true);
			return;
		}
		
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt("Gems", Currency.gems);
		
		SaveLoadHandler.instance.data.UndeadSurvivalTalents[data] = true;
		
		EvolveButton.SetActive(false);
		CostLabels[selectedIndex].SetActive(false);
		
		UpdateTreeDisplay();
	}
}
