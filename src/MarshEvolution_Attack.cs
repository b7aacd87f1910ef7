/*
 * Runs one talent tree screen. It shows which of eighteen talents are bought and which are
 * reachable, using the save data's MarshAttackTalents flags, lets the player pick a node and
 * spends gems to buy it. Select remembers the picked talent and slot and prices it through
 * ShowCost. Evolve then acts on those remembered values, so it always buys whatever was selected
 * last. The tree is rebuilt from the flags by UpdateTreeDisplay each time the object is enabled
 * and after every purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarshEvolution_Attack : MonoBehaviour {

    public GameObject NotEnoughGems;
    public Text Description;
    public GameObject EvolveButton;

    /// <summary>
    /// Indexed by talent number, which is parsed from the clicked node's parent name in Select, so
    /// it needs one entry per talent: eighteen here.
    /// </summary>
    public static string[] descriptions = new string[]{
        "Increases damage by 5%.",
        "Critical Strike: Gives a 5% chance to deal double damage on an attack.",
        "Increases damage by 5%.",
        "Increases damage by 10%.",
        "Increases attack speed by 10%.",
        "Increases Critical Strike chance by 10%.",
        "Venom: attacks deal 6% more damage over time.",
        "Increases Critical Strike chance by 5%.",
        "Increases damage by 5%.",
        "Increases attack speed by 5%.",
        "Venom: attacks deal 12% more damage over time.",
        "Increases Critical Strike chance by 5%.",
        "Increases attack speed by 10%.",
        "Increases damage by 5%.",
        "Venom: attacks deal 12% more damage over time.",
        "Increases Critical Strike chance by 5%.",
        "Increases damage by 10%.",
        "Evolution: When your creatures take damage, they gain 1 damage."};

    /// <summary>
    /// Indexed by the slot number parsed from the clicked object's own name. Select lights only the
    /// selector at that index.
    /// </summary>
    public List<GameObject> Selectors;

    public List<GameObject> CostLabels; 

    /// <summary>
    /// Each list needs at least eighteen entries, as UpdateTreeDisplay addresses indices up to 17.
    /// </summary>
    public List<GameObject> Locks, Inactive;

    void OnEnable() {
        UpdateTreeDisplay();
    }

    /// <summary>
    /// Rebuilds the whole display from the saved flags. Every lock from index 1 upward and every
    /// inactive overlay is switched on, then each bought talent hides its own overlay and the locks
    /// of the nodes it opens. Locks[0] is never switched on here, so the first node is always
    /// reachable. Overlay indices do not always equal talent numbers: talent 2 clears Inactive[3]
    /// and talent 3 clears Inactive[2].
    /// </summary>
    public void UpdateTreeDisplay() {
        SaveLoadHandler.instance.data.EnsureData();
        for (int i = 1; i < Locks.Count; i++) {Locks[i].SetActive(true);}
        for (int i = 0; i < Inactive.Count; i++) {Inactive[i].SetActive(true);}

        if(SaveLoadHandler.instance.data.MarshAttackTalents[0]) {
            Inactive[0].SetActive(false);
            Locks[1].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[1]) {
            Inactive[1].SetActive(false);
            Locks[3].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[2]) {
            Inactive[3].SetActive(false);
            Locks[5].SetActive(false);
            Locks[7].SetActive(false);
            // Talent 2 opens three nodes at once: 2, 5 and 7.
            Locks[2].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[3]) {
            Inactive[2].SetActive(false);
            Locks[4].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[4]) {
            Inactive[4].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[5]) {
            Inactive[5].SetActive(false);
            Locks[6].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[6]) {
            Inactive[6].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[7]) {
            Inactive[7].SetActive(false);
            Locks[8].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[8]) {
            Inactive[8].SetActive(false);
            Locks[10].SetActive(false);
            Locks[11].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[9]) {
            Inactive[10].SetActive(false);
            Locks[9].SetActive(false);
            // Locks[15] is cleared here and again by talent 10, so either talent alone opens that
            // node.
            Locks[15].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[10]) {
            Inactive[11].SetActive(false);
            Locks[12].SetActive(false);
            Locks[15].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[11]) {
            Inactive[9].SetActive(false);
            Locks[14].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[12]) {
            Inactive[14].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[13]) {
            Inactive[12].SetActive(false);
            Locks[13].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[14]) {
            Inactive[13].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[15]) {
            Inactive[15].SetActive(false);
            Locks[16].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshAttackTalents[16]) {
            Inactive[16].SetActive(false);
            Locks[17].SetActive(false);
        }
        if(SaveLoadHandler.instance.data.MarshAttackTalents[17]) {
            Inactive[17].SetActive(false);
        }
    }

    int data;
    int selectedIndex;
    public int selectedCost;
    /// <summary>
    /// The name of g gives the slot, and its parent's name gives the talent number. Both pass
    /// through int.Parse, which throws if a name is not a whole number. An owned talent shows only
    /// its description. An unowned one also gets a price label and the Evolve button.
    /// </summary>
    public void Select(GameObject g) {
        int index = int.Parse(g.name);
        int talentIndex = int.Parse(g.transform.parent.gameObject.name);
        data = talentIndex;
        selectedIndex = index;

        for (int i = 0; i < CostLabels.Count; i++) {
            CostLabels[i].SetActive(false);
        }

        for (int i = 0; i < Selectors.Count; i++) {
            Selectors[i].SetActive(i == index);
        }
        Description.gameObject.transform.parent.gameObject.SetActive(true);
        Description.text = descriptions[data];
        EvolveButton.SetActive(false);
        if(SaveLoadHandler.instance.data.MarshAttackTalents[talentIndex]) {
            return;
        } else {
            ShowCost(index);
            EvolveButton.SetActive(true);
        }
    }

    /// <summary>
    /// GetMarshTalentCost takes no talent number, so the node that was picked is not an input to
    /// the price written into selectedCost.
    /// </summary>
    public void ShowCost(int index) {
        CostLabels[index].SetActive(true);
        selectedCost = SaveLoadHandler.instance.data.GetMarshTalentCost();
        CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString();
    }

    /// <summary>
    /// A purchase goes through when gems are at least selectedCost, so an equal amount is enough.
    /// For example, 40 gems and a cost of 25 leave 15, which is shown and written to the "Gems"
    /// key. Once the flag is set, the refresh removes the overlay and opens the dependent locks.
    /// </summary>
    public void Evolve() {
        if(Currency.gems < selectedCost) {
            NotEnoughGems.SetActive(true);
            return;
        }

        Currency.gems -= selectedCost;
        Currency.instance.gemsText.text = Currency.gems.ToString();
        PlayerPrefs.SetInt("Gems", Currency.gems);

        SaveLoadHandler.instance.data.MarshAttackTalents[data] = true;
        EvolveButton.SetActive(false);
        CostLabels[selectedIndex].SetActive(false);
        UpdateTreeDisplay();
    }
}
