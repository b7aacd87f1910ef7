/*
 * Manages the fortification talent tree from the save data's MarshFortificationTalents flags. It
 * marks bought nodes, unlocks the ones they lead to, and lets the player buy a selected node with
 * gems. Control runs from Select, which stores the talent number, slot and price, to Evolve, which
 * spends the stored price and sets the stored flag. So a purchase always concerns the latest
 * selection. UpdateTreeDisplay redraws the tree whenever the object is enabled and after each
 * purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarshEvolution_Fortification : MonoBehaviour {

    public GameObject NotEnoughGems;
    public Text Description;
    public GameObject EvolveButton;

    /// <summary>
    /// One description per talent number, eighteen in all. Select looks it up with the number
    /// parsed from the parent object's name.
    /// </summary>
    public static string[] descriptions = new string[]{
        "Increases building hit points by 5%.",
        "Increases building armor by 5%.",
        "Increases building hit points by 5%.",
        "Increases building hit points by 5%.",
        "Increases creature spawn rate by 4%.",
        "Increases building hit points by 5%.",
        "Increases building regeneration by 10.",
        "Increases building armor by 5%.",
        "Increases hit points by 5%.",
        "Increases creature spawn rate by 4%.",
        "Increases building regeneration by 10.",
        "Increases hit points by 5%.",
        "Increases creature spawn rate by 8%.",
        "Increases building hit points by 5%.",
        "Increases building regeneration by 20.",
        "Increases building armor by 5%.",
        "Increases building hit points by 10%.",
        "Regrowth: Buildings heal nearby creatures for 80 every 8 seconds."};

    /// <summary>
    /// Selectors and CostLabels are addressed by the slot number taken from the clicked object's
    /// name, not by talent number.
    /// </summary>
    public List<GameObject> Selectors;

    public List<GameObject> CostLabels; 

    /// <summary>
    /// Both lists are read up to index 17 in UpdateTreeDisplay, so each needs at least eighteen
    /// entries.
    /// </summary>
    public List<GameObject> Locks, Inactive;

    void OnEnable() {
        UpdateTreeDisplay();
    }

    /// <summary>
    /// All state is recomputed from the flags each time. Overlays and locks are switched on first,
    /// except Locks[0], which keeps the root node open. Then each owned talent clears its overlay
    /// and the locks it opens. Because of this reset, a flag that is cleared in the save data shows
    /// as unbought again on the next refresh.
    /// </summary>
    public void UpdateTreeDisplay() {
        SaveLoadHandler.instance.data.EnsureData();
        for (int i = 1; i < Locks.Count; i++) {Locks[i].SetActive(true);}
        for (int i = 0; i < Inactive.Count; i++) {Inactive[i].SetActive(true);}

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[0]) {
            Inactive[0].SetActive(false);
            Locks[1].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[1]) {
            Inactive[1].SetActive(false);
            Locks[3].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[2]) {
            Inactive[3].SetActive(false);
            Locks[5].SetActive(false);
            Locks[7].SetActive(false);
            // Talent 2 is the branching point, opening nodes 2, 5 and 7 together.
            Locks[2].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[3]) {
            Inactive[2].SetActive(false);
            Locks[4].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[4]) {
            Inactive[4].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[5]) {
            Inactive[5].SetActive(false);
            Locks[6].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[6]) {
            Inactive[6].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[7]) {
            Inactive[7].SetActive(false);
            Locks[8].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[8]) {
            Inactive[8].SetActive(false);
            Locks[10].SetActive(false);
            Locks[11].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[9]) {
            Inactive[10].SetActive(false);
            Locks[9].SetActive(false);
            // Lock 15 is also cleared by talent 10, so owning either talent 9 or talent 10 opens
            // it.
            Locks[15].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[10]) {
            Inactive[11].SetActive(false);
            Locks[12].SetActive(false);
            Locks[15].SetActive(false);
        }

        // Talent 11 clears Inactive[9]. Talents 9 to 14 map to overlays in a shifted order, so
        // overlay index and talent number differ here.
        if(SaveLoadHandler.instance.data.MarshFortificationTalents[11]) {
            Inactive[9].SetActive(false);
            Locks[14].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[12]) {
            Inactive[14].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[13]) {
            Inactive[12].SetActive(false);
            Locks[13].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[14]) {
            Inactive[13].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[15]) {
            Inactive[15].SetActive(false);
            Locks[16].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[16]) {
            Inactive[16].SetActive(false);
            Locks[17].SetActive(false);
        }

        if(SaveLoadHandler.instance.data.MarshFortificationTalents[17]) {
            Inactive[17].SetActive(false);
        }
    }

    int data;
    int selectedIndex;
    public int selectedCost;
    /// <summary>
    /// The slot comes from g's own name and the talent number from its parent's name, both read
    /// with int.Parse, which throws on a non-numeric name. Every cost label is hidden first, so at
    /// most one price is visible. An owned talent stops after its description, without a price or
    /// button.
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
        if(SaveLoadHandler.instance.data.MarshFortificationTalents[talentIndex]) {
            return;
        } else {
            ShowCost(index);
            EvolveButton.SetActive(true);
        }
    }

    /// <summary>
    /// The price comes from a call with no talent argument, so the node that was picked does not
    /// feed into the value kept in selectedCost for Evolve.
    /// </summary>
    public void ShowCost(int index) {
        CostLabels[index].SetActive(true);
        selectedCost = SaveLoadHandler.instance.data.GetMarshTalentCost();
        CostLabels[index].GetComponentInChildren<Text>().text = selectedCost.ToString();
    }

    /// <summary>
    /// Fails when gems are below selectedCost and shows the NotEnoughGems notice with nothing
    /// changed. Otherwise the cost is subtracted, for example 100 gems minus 30 leaves 70, and the
    /// new total is shown and stored under "Gems". The flag for the remembered talent is then set
    /// and the tree redrawn.
    /// </summary>
    public void Evolve() {
        if(Currency.gems < selectedCost) {
            NotEnoughGems.SetActive(true);
            return;
        }

        Currency.gems -= selectedCost;
        Currency.instance.gemsText.text = Currency.gems.ToString();
        PlayerPrefs.SetInt("Gems", Currency.gems);

        SaveLoadHandler.instance.data.MarshFortificationTalents[data] = true;
        EvolveButton.SetActive(false);
        CostLabels[selectedIndex].SetActive(false);
        UpdateTreeDisplay();
    }
}
