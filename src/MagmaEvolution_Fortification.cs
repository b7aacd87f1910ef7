/*
 * Runs a talent tree screen backed by the MagmaFortificationTalents flags in SaveLoadHandler's
 * data. UpdateTreeDisplay redraws owned and unlocked nodes, Select records a clicked node and
 * shows its description and cost, and Evolve spends gems to set that node's flag, then redraws.
 * Evolve needs a prior Select, because it uses the row, index and cost stored there. A node's own
 * name gives its index into Selectors and CostLabels, and its parent's name gives its talent row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MagmaEvolution_Fortification : MonoBehaviour {

	public GameObject NotEnoughGems;
	public Text Description;
	public GameObject EvolveButton;
	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;
	public List<GameObject> Locks;
	public List<GameObject> Inactive;
	/// <summary>
	/// Talent row of the selected node, parsed from its parent's name.
	/// </summary>
	private int data;
	/// <summary>
	/// List index of the selected node, parsed from its own name.
	/// </summary>
	private int selectedIndex;
	/// <summary>
	/// Written by ShowCost and charged as-is by Evolve.
	/// </summary>
	public int selectedCost;

	public static string PlayerPrefName = "MagmaEvolution_Fortification";
	/// <summary>
	/// Eighteen entries, one per talent row 0 to 17, indexed by the row that Select parses.
	/// </summary>
	public static string[] descriptions = new string[] { 
			"Increases building hit points by 5%.",
			"Increases building armor by 5%.",
			"Increases building hit points by 5%.",
			"Increases building hit points by 5%.",
			"Summoning a creature has a 5% chance to summon a fireball.",
			"Increases building hit points by 5%.",
			"Structures return 6% of damage taken to the attacker over time.",
			"Increases building armor by 5%.",
			"Increases building hit points by 5%.",
			"Summoning a creature has a 5% chance to summon a fireball.",
			"Structures return 6% of damage taken to the attacker over time.",
			"Increases building hit points by 5%.",
			"Summoning a creature has a 10% chance to summon a fireball.",
			"Increases building hit points by 5%.",
			"Structures return 12% of damage taken to the attacker over time.",
			"Increases building armor by 5%.",
			"Increases building hit points by 10%.",
			"Rampant Flames: Each time a creature is summoned, reduce the next summon time by 2%."
		};

	void OnEnable() {
		UpdateTreeDisplay ();
	}

	public void UpdateTreeDisplay() {
		SaveLoadHandler.instance.data.EnsureData ();
		// Starts at 1, so Locks[0] stays open. All other locks and all Inactive overlays are reset
		// first, so each call rebuilds the tree from the saved flags alone, including after a
		// purchase.
		for (int i = 1; i < Locks.Count; i++) {
			Locks [i].SetActive (true);
		}
		for (int i = 0; i < Inactive.Count; i++) {
			Inactive [i].SetActive (true);
		}
		// Each owned row clears its own overlay and the locks of the nodes it leads to. Rows and
		// list positions differ in places: row 2 clears Inactive[3], while row 3 clears
		// Inactive[2]. Locks[15] opens when either row 9 or row 10 is owned.
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [0]) {
			Inactive [0].SetActive (false);
			Locks [1].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [1]) {
			Inactive [1].SetActive (false);
			Locks [3].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [2]) {
			Inactive [3].SetActive (false);
			Locks [5].SetActive (false);
			Locks [7].SetActive (false);
			Locks [2].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [3]) {
			Inactive [2].SetActive (false);
			Locks [4].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [4]) {
			Inactive [4].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [5]) {
			Inactive [5].SetActive (false);
			Locks [6].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [6]) {
			Inactive [6].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [7]) {
			Inactive [7].SetActive (false);
			Locks [8].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [8]) {
			Inactive [8].SetActive (false);
			Locks [10].SetActive (false);
			Locks [11].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [9]) {
			Inactive [10].SetActive (false);
			Locks [9].SetActive (false);
			Locks [15].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [10]) {
			Inactive [11].SetActive (false);
			Locks [12].SetActive (false);
			Locks [15].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [11]) {
			Inactive [9].SetActive (false);
			Locks [14].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [12]) {
			Inactive [14].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [13]) {
			Inactive [12].SetActive (false);
			Locks [13].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [14]) {
			Inactive [13].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [15]) {
			Inactive [15].SetActive (false);
			Locks [16].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [16]) {
			Inactive [16].SetActive (false);
			Locks [17].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [17]) {
			Inactive [17].SetActive (false);
		}
	}

	/// <summary>
	/// For example, clicking a node named 2 whose parent is named 5 shows only Selectors[2] and
	/// descriptions[5]. A name that is not an integer makes int.Parse throw.
	/// </summary>
	public void Select(GameObject g) {
		int index = int.Parse (g.name);
		int row = int.Parse (g.transform.parent.gameObject.name);
		this.data = row;
		selectedIndex = index;
		for (int i = 0; i < CostLabels.Count; i++) {
			CostLabels [i].SetActive (false);
		}
		for (int i = 0; i < Selectors.Count; i++) {
			Selectors [i].SetActive (i == index);
		}
		Description.gameObject.transform.parent.gameObject.SetActive (true);
		Description.text = descriptions [this.data];
		EvolveButton.SetActive (false);
		// An owned row shows its description only, with the cost label and Evolve button left
		// hidden.
		if (SaveLoadHandler.instance.data.MagmaFortificationTalents [row]) {
			return;
		}
		ShowCost (index);
		EvolveButton.SetActive (true);
	}

	public void ShowCost(int index) {
		CostLabels [index].SetActive (true);
		// This is the same parameterless cost call that the Attack and Survival trees use, so the
		// node chosen does not change the price.
		selectedCost = SaveLoadHandler.instance.data.GetMagmaTalentCost ();
		CostLabels [index].GetComponentInChildren<Text> ().text = selectedCost.ToString();
	}

	public void Evolve() {
		// A shortfall spends nothing and only opens the warning. On success the gem total is
		// changed in memory, on screen and in PlayerPrefs under Gems before the talent flag is set
		// and the tree redrawn.
		if (Currency.gems < selectedCost) {
			NotEnoughGems.SetActive (true);
			return;
		}
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt ("Gems", Currency.gems);
		SaveLoadHandler.instance.data.MagmaFortificationTalents [data] = true;
		EvolveButton.SetActive (false);
		CostLabels [selectedIndex].SetActive (false);
		UpdateTreeDisplay ();
	}
}
