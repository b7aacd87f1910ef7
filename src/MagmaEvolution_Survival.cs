/*
 * Runs a talent tree screen backed by the MagmaSurvivalTalents flags in SaveLoadHandler's data.
 * UpdateTreeDisplay redraws owned and unlocked nodes, Select records a clicked node and shows its
 * description and cost, and Evolve spends gems to set that node's flag, then redraws. Evolve
 * depends on Select having stored the row, index and cost beforehand. A node's own name is its
 * Selectors and CostLabels index, and its parent's name is its talent row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MagmaEvolution_Survival : MonoBehaviour {

	public GameObject NotEnoughGems;
	public Text Description;
	public GameObject EvolveButton;
	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;
	public List<GameObject> Locks;
	public List<GameObject> Inactive;
	/// <summary>
	/// Talent row of the selected node, taken from its parent's name.
	/// </summary>
	private int data;
	/// <summary>
	/// List index of the selected node, taken from its own name.
	/// </summary>
	private int selectedIndex;
	/// <summary>
	/// Filled by ShowCost and charged unchanged by Evolve.
	/// </summary>
	public int selectedCost;

	public static string PlayerPrefName = "MagmaEvolution_Survival";
	/// <summary>
	/// Eighteen entries, one per talent row 0 to 17, matching the flags read in UpdateTreeDisplay.
	/// </summary>
	public static string[] descriptions = new string[] { 
			"Increases creature hit points by 5%.",
			"Increases creature hit points by 25.",
			"Increases creature hit points by 5%.",
			"Increases creature hit points by 5%.",
			"Burning Will: Per 10 points of missing life, increase damage by 0.5.",
			"Increases creature hit points by 50.",
			"Destroying a creature causes attacks to deal 1% more damage over time.",
			"Increases creature hit points by 25.",
			"Increases creature hit points by 5%.",
			"Burning Will: Per 10 points of missing life, increase damage by 0.5.",
			"Destroying a creature causes attacks to deal 1% more damage over time.",
			"Increases creature hit points by 25.",
			"Burning Will: Per 10 points of missing life, increase damage by 1.",
			"Increases creature hit points by 5%.",
			"Destroying a creature causes attacks to deal 2% more damage over time.",
			"Increases creature hit points by 25.",
			"Increases creature hit points by 5%.",
			"Molten Fury: Increases Volcano Giant and Flameling explosion damage by 100%."
		};

	void OnEnable() {
		UpdateTreeDisplay ();
	}

	public void UpdateTreeDisplay() {
		SaveLoadHandler.instance.data.EnsureData ();
		// Starts at 1, so Locks[0] is never re-locked. Every other lock and every overlay is reset
		// first, so the tree is rebuilt from the saved flags on each call.
		for (int i = 1; i < Locks.Count; i++) {
			Locks [i].SetActive (true);
		}
		for (int i = 0; i < Inactive.Count; i++) {
			Inactive [i].SetActive (true);
		}
		// An owned row clears its own overlay and the locks of the nodes it opens. List positions
		// do not always match rows: row 2 clears Inactive[3] and row 3 clears Inactive[2].
		// Locks[15] opens if row 9 or row 10 is owned.
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [0]) {
			Inactive [0].SetActive (false);
			Locks [1].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [1]) {
			Inactive [1].SetActive (false);
			Locks [3].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [2]) {
			Inactive [3].SetActive (false);
			Locks [5].SetActive (false);
			Locks [7].SetActive (false);
			Locks [2].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [3]) {
			Inactive [2].SetActive (false);
			Locks [4].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [4]) {
			Inactive [4].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [5]) {
			Inactive [5].SetActive (false);
			Locks [6].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [6]) {
			Inactive [6].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [7]) {
			Inactive [7].SetActive (false);
			Locks [8].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [8]) {
			Inactive [8].SetActive (false);
			Locks [10].SetActive (false);
			Locks [11].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [9]) {
			Inactive [10].SetActive (false);
			Locks [9].SetActive (false);
			Locks [15].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [10]) {
			Inactive [11].SetActive (false);
			Locks [12].SetActive (false);
			Locks [15].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [11]) {
			Inactive [9].SetActive (false);
			Locks [14].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [12]) {
			Inactive [14].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [13]) {
			Inactive [12].SetActive (false);
			Locks [13].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [14]) {
			Inactive [13].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [15]) {
			Inactive [15].SetActive (false);
			Locks [16].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [16]) {
			Inactive [16].SetActive (false);
			Locks [17].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [17]) {
			Inactive [17].SetActive (false);
		}
	}

	/// <summary>
	/// For example, a node named 6 whose parent is named 12 turns on only Selectors[6] and shows
	/// descriptions[12]. int.Parse throws on a name that is not an integer.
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
		// Owned rows stop here, leaving the cost and Evolve button hidden.
		if (SaveLoadHandler.instance.data.MagmaSurvivalTalents [row]) {
			return;
		}
		ShowCost (index);
		EvolveButton.SetActive (true);
	}

	public void ShowCost(int index) {
		CostLabels [index].SetActive (true);
		// The cost call takes no row or index, so every unowned node in this tree shows the same
		// lookup's result.
		selectedCost = SaveLoadHandler.instance.data.GetMagmaTalentCost ();
		CostLabels [index].GetComponentInChildren<Text> ().text = selectedCost.ToString();
	}

	public void Evolve() {
		// Short on gems, nothing is spent and only the warning appears. Otherwise the gem total is
		// updated in memory, on screen and in PlayerPrefs under Gems, then the flag is set and the
		// tree redrawn.
		if (Currency.gems < selectedCost) {
			NotEnoughGems.SetActive (true);
			return;
		}
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt ("Gems", Currency.gems);
		SaveLoadHandler.instance.data.MagmaSurvivalTalents [data] = true;
		EvolveButton.SetActive (false);
		CostLabels [selectedIndex].SetActive (false);
		UpdateTreeDisplay ();
	}
}
