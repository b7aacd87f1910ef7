/*
 * Presents the survival talent tree backed by the save data's MarshSurvivalTalents flags. It
 * redraws which of eighteen nodes are owned and reachable, shows a node's description and price
 * when clicked, and buys it for gems. Select must run before Evolve, since Evolve uses the talent
 * number, slot and cost that Select left behind. The redraw in UpdateTreeDisplay runs on enable
 * and after each successful purchase, so unlocks appear immediately.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarshEvolution_Survival : MonoBehaviour {

    public GameObject NotEnoughGems;
    public Text Description;
    public GameObject EvolveButton;

    /// <summary>
    /// Read by talent number, taken from the parent object's name in Select. The eighteen entries
    /// line up with flag indices 0 to 17.
    /// </summary>
    public static string[] descriptions = new string[]{
        "Increases creature hit points by 5%.",
        "Increases creature hit points by 32.",
        "Increases creature hit points by 5%.",
        "Increases creature hit points by 5%.",
        "Increases movement speed by 10%.",
        "Increases creature hit points by 64.",
        "Increases dodge chance by 4%.",
        "Increases creature hit points by 32.",
        "Increases creature hit points by 5%.",
        "Increases movement speed by 5%.",
        "Increases dodge chance by 8%.",
        "Increases creature hit points by 64.",
        "Increases movement speed by 10%.",
        "Increases creature hit points by 5%.",
        "Increases dodge chance by 8%.",
        "Increases creature hit points by 32.",
        "Increases creature hit points by 5%.",
        "Harmony: Creature summons heal your creatures for 5% the summoned creatures hit points."};

    /// <summary>
    /// Selectors and CostLabels use the slot number parsed from the clicked object's own name.
    /// </summary>
    public List<GameObject> Selectors;

    public List<GameObject> CostLabels; 

    /// <summary>
    /// UpdateTreeDisplay indexes both lists up to 17, so each needs at least eighteen entries.
    /// </summary>
    public List<GameObject> Locks, Inactive;

    void OnEnable() {
        UpdateTreeDisplay();
    }

    /// <summary>
    /// Starts from a fully locked, fully inactive view, skipping Locks[0] so the root node stays
    /// available. It then clears overlays and locks for each owned talent. The overlay cleared is
    /// not always the one with the talent's number: talent 2 clears Inactive[3] and talent 3 clears
    /// Inactive[2].
    /// </summary>
    public void UpdateTreeDisplay() {
        SaveLoadHandler.instance.data.EnsureData();
        for (int i = 1; i < Locks.Count; i++) {Locks[i].SetActive(true);}
        for (int i = 0; i < Inactive.Count; i++) {Inactive[i].SetActive(true);}

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[0]) {
            Inactive[0].SetActive(false);
            Locks[1].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[1]) {
            Inactive[1].SetActive(false);
            Locks[3].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[2]) {
            Inactive[3].SetActive(false);
            Locks[5].SetActive(false);
            Locks[7].SetActive(false);
            // Owning talent 2 opens nodes 2, 5 and 7 at once.
            Locks[2].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[3]) {
            Inactive[2].SetActive(false);
            Locks[4].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[4]) {
            Inactive[4].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[5]) {
            Inactive[5].SetActive(false);
            Locks[6].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[6]) {
            Inactive[6].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[7]) {
            Inactive[7].SetActive(false);
            Locks[8].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[8]) {
            Inactive[8].SetActive(false);
            Locks[10].SetActive(false);
            Locks[11].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[9]) {
            Inactive[10].SetActive(false);
            Locks[9].SetActive(false);
            // Lock 15 is cleared both here and by talent 10, so either talent on its own is enough
            // to open that node.
            Locks[15].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[10]) {
            Inactive[11].SetActive(false);
            Locks[12].SetActive(false);
            Locks[15].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[11]) {
            Inactive[9].SetActive(false);
            Locks[14].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[12]) {
            Inactive[14].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[13]) {
            Inactive[12].SetActive(false);
            Locks[13].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[14]) {
            Inactive[13].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[15]) {
            Inactive[15].SetActive(false);
            Locks[16].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[16]) {
            Inactive[16].SetActive(false);
            Locks[17].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[17]) {
            Inactive[17].SetActive(false);
        }
    }

    int data;
    int selectedIndex;
    public int selectedCost;
    /// <summary>
    /// Reads the slot from g's name and the talent number from its parent's name. int.Parse throws
    /// if either name is not a whole number. Cost labels are all hidden before one may be shown
    /// again. Owned talents return after the description, so the Evolve button stays hidden for
    /// them.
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
        if(SaveLoadHandler.instance.data.MarshSurvivalTalents[talentIndex]) {
            return;
        } else {
            ShowCost(index);
            EvolveButton.SetActive(true);
        }
    }

    /// <summary>
    /// The price call receives no talent number, so the picked node is not an input to it. The
    /// value is kept in selectedCost for Evolve.
    /// </summary>
    public void ShowCost(int index) {
        CostLabels[index].SetActive(true);
        selectedCost = SaveLoadHandler.instance.data.GetMarshTalentCost();
        CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString();
    }

    /// <summary>
    /// Needs gems greater than or equal to selectedCost. For example, 25 gems against a cost of 25
    /// leaves 0, which is shown and saved under "Gems". The remembered talent's flag is then set,
    /// and the redraw opens any nodes it leads to.
    /// </summary>
    public void Evolve() {
        if(Currency.gems < selectedCost) {
            NotEnoughGems.SetActive(true);
            return;
        }

        Currency.gems -= selectedCost;
        Currency.instance.gemsText.text = Currency.gems.ToString();
        PlayerPrefs.SetInt("Gems", Currency.gems);

        SaveLoadHandler.instance.data.MarshSurvivalTalents[data] = true;
        EvolveButton.SetActive(false);
        CostLabels[selectedIndex].SetActive(false);
        UpdateTreeDisplay();
    }
}
