/*
 * Runs a talent tree screen backed by the MagmaAttackTalents flags in SaveLoadHandler's data.
 * UpdateTreeDisplay redraws owned and unlocked nodes, Select records a clicked node and shows its
 * description and cost, and Evolve spends gems to set that node's flag, then redraws. Evolve needs
 * Select to have run first, since it uses the row, index and cost stored then. A node's own name
 * is its index into Selectors and CostLabels, and its parent's name is its talent row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MagmaEvolution_Attack : MonoBehaviour {

	public GameObject NotEnoughGems;
	public Text Description;
	public GameObject EvolveButton;
	public List<GameObject> Selectors;
	public List<GameObject> CostLabels;
	public List<GameObject> Locks;
	public List<GameObject> Inactive;
	/// <summary>
	/// Talent row of the selected node, read from its parent's name.
	/// </summary>
	private int data;
	/// <summary>
	/// List index of the selected node, read from its own name.
	/// </summary>
	private int selectedIndex;
	/// <summary>
	/// Set by ShowCost and charged by Evolve without being recomputed.
	/// </summary>
	public int selectedCost;

	public static string PlayerPrefName = "MagmaEvolution_Attack";
	/// <summary>
	/// Eighteen entries, one per talent row 0 to 17, matching the flags checked in
	/// UpdateTreeDisplay.
	/// </summary>
	public static string[] descriptions = new string[] { 
			"Increases damage by 5%.",
			"Critical Strike: Gives a 5% chance to deal double damage on an attack.",
			"Increases damage by 5%.",
			"Increases damage by 10%.",
			"Immolate: Every 10 seconds deal 35% attack damage to all nearby enemy creatures.",
			"Increases Critical Strike chance by 10%.",
			"Ignite: attacks deal 8% more damage over time.",
			"Increases Critical Strike chance by 5%.",
			"Increases damage by 5%.",
			"Immolate: Every 10 seconds deal 35% attack damage to all nearby enemy creatures.",
			"Ignite: attacks deal 16% more damage over time.",
			"Increases Critical Strike chance by 5%.",
			"Immolate: Every 10 seconds deal 70% attack damage to all nearby enemy creatures.",
			"Increases damage by 5%.",
			"Ignite: attacks deal 16% more damage over time.",
			"Increases Critical Strike chance by 5%.",
			"Increases damage by 10%.",
			"Molten Strikes: Creature attacks reduce the targets armor by 1%."
		};

	void OnEnable() {
		UpdateTreeDisplay ();
	}

	public void UpdateTreeDisplay() {
		SaveLoadHandler.instance.data.EnsureData ();
		// Starts at 1, so Locks[0] is never re-locked. Every other lock and every Inactive overlay
		// is reset before the owned talents clear them, so the method can run again after each
		// purchase.
		for (int i = 1; i < Locks.Count; i++) {
			Locks [i].SetActive (true);
		}
		for (int i = 0; i < Inactive.Count; i++) {
			Inactive [i].SetActive (true);
		}
		// Each owned row clears its own overlay and opens the locks of the nodes that follow it.
		// List positions do not always equal rows: row 2 clears Inactive[3], while row 3 clears
		// Inactive[2]. Locks[15] opens if row 9 or row 10 is owned.
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [0]) {
			Inactive [0].SetActive (false);
			Locks [1].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [1]) {
			Inactive [1].SetActive (false);
			Locks [3].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [2]) {
			Inactive [3].SetActive (false);
			Locks [5].SetActive (false);
			Locks [7].SetActive (false);
			Locks [2].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [3]) {
			Inactive [2].SetActive (false);
			Locks [4].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [4]) {
			Inactive [4].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [5]) {
			Inactive [5].SetActive (false);
			Locks [6].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [6]) {
			Inactive [6].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [7]) {
			Inactive [7].SetActive (false);
			Locks [8].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [8]) {
			Inactive [8].SetActive (false);
			Locks [10].SetActive (false);
			Locks [11].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [9]) {
			Inactive [10].SetActive (false);
			Locks [9].SetActive (false);
			Locks [15].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [10]) {
			Inactive [11].SetActive (false);
			Locks [12].SetActive (false);
			Locks [15].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [11]) {
			Inactive [9].SetActive (false);
			Locks [14].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [12]) {
			Inactive [14].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [13]) {
			Inactive [12].SetActive (false);
			Locks [13].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [14]) {
			Inactive [13].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [15]) {
			Inactive [15].SetActive (false);
			Locks [16].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [16]) {
			Inactive [16].SetActive (false);
			Locks [17].SetActive (false);
		}
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [17]) {
			Inactive [17].SetActive (false);
		}
	}

	/// <summary>
	/// For example, a node named 4 under a parent named 7 turns on Selectors[4] alone and shows
	/// descriptions[7]. int.Parse throws if either name is not a number.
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
		// Owned rows keep the cost label and Evolve button hidden, and only unowned rows reach
		// ShowCost.
		if (SaveLoadHandler.instance.data.MagmaAttackTalents [row]) {
			return;
		}
		ShowCost (index);
		EvolveButton.SetActive (true);
	}

	public void ShowCost(int index) {
		CostLabels [index].SetActive (true);
		// The cost call takes no row or index, so the price does not depend on which node is
		// chosen.
		selectedCost = SaveLoadHandler.instance.data.GetMagmaTalentCost ();
		CostLabels [index].GetComponentInChildren<Text> ().text = selectedCost.ToString();
	}

	public void Evolve() {
		// When gems are short, nothing is spent and only the warning opens. Otherwise the gem
		// total is updated in memory, on screen and in PlayerPrefs under Gems before the talent
		// flag is set.
		if (Currency.gems < selectedCost) {
			NotEnoughGems.SetActive (true);
			return;
		}
		Currency.gems -= selectedCost;
		Currency.instance.gemsText.text = Currency.gems.ToString();
		PlayerPrefs.SetInt ("Gems", Currency.gems);
		SaveLoadHandler.instance.data.MagmaAttackTalents [data] = true;
		EvolveButton.SetActive (false);
		CostLabels [selectedIndex].SetActive (false);
		UpdateTreeDisplay ();
	}
}
