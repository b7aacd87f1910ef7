/*
 * Drives the undead attack talent tree screen. UpdateTreeDisplay reads the saved
 * UndeadAttackTalents flags and shows which nodes are owned and which are open to buy. Select
 * records the clicked node and shows its description. If the talent is not yet owned, it also
 * shows the cost and the evolve button. Evolve then spends gems on the talent chosen by the last
 * Select and redraws the tree, so Select must come before Evolve.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UndeadEvolution_Attack : MonoBehaviour
{
    public GameObject NotEnoughGems;
    public Text Description;
    public GameObject EvolveButton;
    public List<GameObject> Selectors;
    public List<GameObject> CostLabels;
    public List<GameObject> Locks;
    public List<GameObject> Inactive;

    int data; //tells us branch of talent tree
    /// <summary>
    /// Position of the clicked node within Selectors and CostLabels. It can differ from data, which
    /// is the talent number.
    /// </summary>
    int selectedIndex;
    /// <summary>
    /// Set by ShowCost and read by Evolve as the price of the selected talent.
    /// </summary>
    public int selectedCost;

    /// <summary>
    /// Indexed by talent number (data), not by node position.
    /// </summary>
    static public string[] descriptions =
    {
        /*0*/"Increases damage by 5%.",
        /*1*/"Critical Strike: Gives a 5% chance to deal double damage on an attack.",
        /*2*/"Increases damage by 5%.",
        /*3*/"Increases damage by 10%.",
        /*4*/"Nightfury: Gain 0.25% damage per attack.",
        /*5*/"Increases Critical Strike chance by 10%.",
        /*6*/"Shadowbane: Attacks increase critical strike chance by 0.20%.",
        /*7*/"Increases Critical Strike chance by 5%.",
        /*8*/"Increases damage by 5%.",
        /*9*/"Nightfury: Gain 0.25% damage per attack.",
        /*10*/"Shadowbane: Attacks increase critical strike chance by 0.20%.",
        /*11*/"Increases Critical Strike chance by 5%.",
        /*12*/"Nightfury: Gain 0.50% damage per attack.",
        /*13*/"Increases damage by 5%.",
        /*14*/"Shadowbane: Attacks increase critical strike chance by 0.40%.",
        /*15*/"Increases Critical Strike chance by 5%.",
        /*16*/"Increases damage by 10%.",
        /*17*/"Haunt: Upon dying creatures deal 125% of their damage to the enemy creature over time."
    };

    private void OnEnable()
    {
        UpdateTreeDisplay();

    }

    /// <summary>
    /// Starts by locking every node except Locks[0] and greying out every node. It then undoes this
    /// for each owned talent: that talent's own node and the nodes it opens up. Talent and Inactive
    /// indices do not always match, for example talent 2 clears Inactive[3] and talent 3 clears
    /// Inactive[2].
    /// </summary>
    public void UpdateTreeDisplay()
    {
        SaveLoadHandler.instance.data.EnsureData();
        // Starting at 1 leaves Locks[0] untouched, so the first talent's lock is never turned back
        // on by this method.
        for (int i = 1; i < Locks.Count; i++)
        {
            Locks[i].SetActive(true);
        }

        for (int i = 0; i < Inactive.Count; i++)
        {
            Inactive[i].SetActive(true);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[0])
        {
            Inactive[0].SetActive(false);
            Locks[1].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[1])
        {
            Inactive[1].SetActive(false);
            Locks[3].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[2])
        {
            Inactive[3].SetActive(false);
            Locks[5].SetActive(false);
            Locks[7].SetActive(false);
            Locks[2].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[3])
        {
            Inactive[2].SetActive(false);
            Locks[4].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[4])
        {
            Inactive[4].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[5])
        {
            Inactive[5].SetActive(false);
            Locks[6].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[6])
        {
            Inactive[6].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[7])
        {
            Inactive[7].SetActive(false);
            Locks[8].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[8])
        {
            Inactive[8].SetActive(false);
            Locks[10].SetActive(false);
            Locks[11].SetActive(false);
        }
        // Locks[15] is opened by owning either talent 9 or talent 10.
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[9])
        {
            Inactive[10].SetActive(false);
            Locks[9].SetActive(false);
            Locks[15].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[10])
        {
            Inactive[11].SetActive(false);
            Locks[12].SetActive(false);
            Locks[15].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[11])
        {
            Inactive[9].SetActive(false);
            Locks[14].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[12])
        {
            Inactive[14].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[13])
        {
            Inactive[12].SetActive(false);
            Locks[13].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[14])
        {
            Inactive[13].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[15])
        {
            Inactive[15].SetActive(false);
            Locks[16].SetActive(false);
        }
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[16])
        {
            Inactive[16].SetActive(false);
            Locks[17].SetActive(false);
        }        
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[17])
        {
            Inactive[17].SetActive(false);
        }
    }

    /// <summary>
    /// Both values come from object names. The node's own name gives its position, and its parent's
    /// name gives the talent number. int.Parse throws if either name is not a number.
    /// </summary>
    public void Select(GameObject g)
    {
        int index = int.Parse(g.name);
        int talentBranch = int.Parse(g.transform.parent.gameObject.name);
        data = talentBranch;
        selectedIndex = index;

        // Every cost label is hidden first, so at most the selected node's label is shown
        // afterwards.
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
        // An owned talent shows only its description. The cost and the evolve button stay hidden.
        if (SaveLoadHandler.instance.data.UndeadAttackTalents[talentBranch])
            return;

        ShowCost(index);
        EvolveButton.SetActive(true);
    }

    public void ShowCost(int index)
    {
        CostLabels[index].SetActive(true);
        // The cost comes from save data and does not depend on index.
        selectedCost = SaveLoadHandler.instance.data.GetUndeadTalentCost();
        CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString();
    }

    /// <summary>
    /// Uses data, selectedIndex and selectedCost from the last Select and ShowCost. For example,
    /// with 30 gems and a cost of 50, only NotEnoughGems is shown and nothing else changes.
    /// </summary>
    public void Evolve()
    {
        if (Currency.gems < selectedCost)
        {
            NotEnoughGems.SetActive(true);
            return;
        }
        Currency.gems -= selectedCost;
        Currency.instance.gemsText.text = Currency.gems.ToString();
        // The new gem total is written to PlayerPrefs under "Gems" right after the deduction.
        PlayerPrefs.SetInt("Gems", Currency.gems);
        SaveLoadHandler.instance.data.UndeadAttackTalents[data] = true;
        EvolveButton.SetActive(false);
        CostLabels[selectedIndex].SetActive(false);
        // Redraws the tree so the talents opened by this purchase become unlocked.
        UpdateTreeDisplay();
    }
}
