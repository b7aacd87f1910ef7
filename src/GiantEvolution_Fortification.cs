/*
 * Drives a gem-bought talent tree for buildings, reading and writing ownership flags in
 * SaveLoadHandler's GiantsFortificationTalents array. UpdateTreeDisplay rebuilds every lock and
 * dimmed overlay from those flags, both when the panel is enabled and after each purchase. Select
 * records which node was clicked, shows its description and, for an unowned talent, its cost and
 * the evolve button. Evolve then spends gems and sets the flag Select recorded, so Select must run
 * first because Evolve reads the talent index and cost it stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiantEvolution_Fortification : MonoBehaviour
{
    public GameObject NotEnoughGems;
    public Text Description;
    public GameObject EvolveButton;
    /// <summary>
    /// Selectors and CostLabels are indexed by the number in a clicked node's own name, not by
    /// talent index.
    /// </summary>
    public List<GameObject> Selectors;
    public List<GameObject> CostLabels;
    /// <summary>
    /// Lock overlays per node; entry 0 is never re-enabled by UpdateTreeDisplay, so the first node
    /// is never locked by this code.
    /// </summary>
    public List<GameObject> Locks;
    public List<GameObject> Inactive;

    /// <summary>
    /// Indexed by talent index, taken from the clicked node's parent name in Select, one text per
    /// flag 0 to 17 checked in UpdateTreeDisplay.
    /// </summary>
    public static string[] descriptions = new string[] {
    "Increases building hit points by 5%.", "Increases building hit points by 5%.", "Increases building hit points by 5%.", "Increases building hit points by 5%.",
    "Reduces building cost by 10%.", "Increases building hit points by 5%.", "Spikes: Structures return 10% of damage taken to attacker.",
    "Increases building hit points by 5%.", "Increases building hit points by 5%.", "Reduces building cost by 5%.", "Spikes: Structures return 5% of damage taken to attacker.", "Increases building hit points by 5%.",
    "Reduces building cost by 10%.", "Increases building hit points by 5%.", "Spikes: Structures return 10% of damage taken to attacker.", "Increases building hit points by 5%.",
    "Increases building hit points by 10%.", "Storm Rage: Increases Storm Guardian's attack speed by 10% and Storm Strike teleport range by 50%." };

    /// <summary>
    /// Talent index of the last selected node, written by Select and used by Evolve as the flag to
    /// set.
    /// </summary>
    int data;
    int selectedIndex;
    /// <summary>
    /// Gem price stored by ShowCost; Evolve checks and subtracts this stored value.
    /// </summary>
    public int selectedCost;

    private void OnEnable()
    {
        UpdateTreeDisplay();
    }

    public void UpdateTreeDisplay()
    {
        // Called before the talent array is read at indices 0 to 17 below.
        SaveLoadHandler.instance.data.EnsureData();

        // Reset pass: lock every node from index 1 up and dim every node, then undo both only for
        // owned talents, so the result depends solely on the saved flags.
        for (int i = 1; i < Locks.Count; i++)
            Locks[i].SetActive(true);

        for (int i = 0; i < Inactive.Count; i++)
            Inactive[i].SetActive(true);

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[0])
        {
            Inactive[0].SetActive(false);
            Locks[1].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[1])
        {
            Inactive[1].SetActive(false);
            Locks[3].SetActive(false);
        }

        // Talent and overlay indices do not match one to one: owning talent 2 undims Inactive[3]
        // and unlocks three nodes, while talent 3 undims Inactive[2].
        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[2])
        {
            Inactive[3].SetActive(false);
            Locks[5].SetActive(false);
            Locks[7].SetActive(false);
            Locks[2].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[3])
        {
            Inactive[2].SetActive(false);
            Locks[4].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[4])
        {
            Inactive[4].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[5])
        {
            Inactive[5].SetActive(false);
            Locks[6].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[6])
        {
            Inactive[6].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[7])
        {
            Inactive[7].SetActive(false);
            Locks[8].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[8])
        {
            Inactive[8].SetActive(false);
            Locks[10].SetActive(false);
            Locks[11].SetActive(false);
        }

        // Locks[15] is also cleared by talent 10, so owning either talent 9 or 10 opens it.
        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[9])
        {
            Inactive[10].SetActive(false);
            Locks[9].SetActive(false);
            Locks[15].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[10])
        {
            Inactive[11].SetActive(false);
            Locks[12].SetActive(false);
            Locks[15].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[11])
        {
            Inactive[9].SetActive(false);
            Locks[14].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[12])
        {
            Inactive[14].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[13])
        {
            Inactive[12].SetActive(false);
            Locks[13].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[14])
        {
            Inactive[13].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[15])
        {
            Inactive[15].SetActive(false);
            Locks[16].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[16])
        {
            Inactive[16].SetActive(false);
            Locks[17].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[17])
        {
            Inactive[17].SetActive(false);
        }
    }

    public void Select(GameObject g)
    {
        // Both numbers come from object names, so int.Parse throws if the node or its parent is
        // not named with an integer. Example: a node named 4 under a parent named 6 highlights
        // Selectors[4] and shows descriptions[6].
        int index = int.Parse(g.name);
        int talentIndex = int.Parse(g.transform.parent.gameObject.name);
        data = talentIndex;

        selectedIndex = index;

        for (int i = 0; i < CostLabels.Count; i++)
            CostLabels[i].SetActive(false);

        for (int i = 0; i < Selectors.Count; i++)
            Selectors[i].SetActive(i == index);

        Description.gameObject.transform.parent.gameObject.SetActive(true);
        Description.text = descriptions[data];
        EvolveButton.SetActive(false);

        // An owned talent returns here, leaving every cost label hidden and the evolve button off.
        if (SaveLoadHandler.instance.data.GiantsFortificationTalents[talentIndex])
            return;

        ShowCost(index);
        EvolveButton.SetActive(true);
    }

    public void ShowCost(int index)
    {
        CostLabels[index].SetActive(true);
        // The cost is fetched again on each call and kept for Evolve.
        selectedCost = SaveLoadHandler.instance.data.GetGiantTalentCost();
        CostLabels[index].GetComponentInChildren<Text>().text = "" + selectedCost;
    }

    public void Evolve()
    {
        // With too few gems only the warning appears; nothing is spent and the flag stays unset.
        if (Currency.gems < selectedCost)
        {
            NotEnoughGems.SetActive(true);
            return;
        }
        else
        {
            Currency.gems -= selectedCost;
            Currency.instance.gemsText.text = "" + Currency.gems;
            // The reduced balance is stored under the Gems key before the talent flag is set
            // below.
            PlayerPrefs.SetInt("Gems", Currency.gems);
        }

        SaveLoadHandler.instance.data.GiantsFortificationTalents[data] = true;

        EvolveButton.SetActive(false);
        CostLabels[selectedIndex].SetActive(false);
        // Redrawing after the flag is set unlocks whatever nodes the new talent opens.
        UpdateTreeDisplay();
    }
}
