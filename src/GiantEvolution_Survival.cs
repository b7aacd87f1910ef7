/*
 * Runs the survival talent tree the same way as the fortification panel, but reads and writes the
 * GiantsSurvivalTalents array. OnEnable and each purchase call UpdateTreeDisplay, which recomputes
 * lock and dimmed overlays from the saved flags. Select stores the clicked node's talent index and
 * list index, shows the matching description and, if the talent is not owned, its cost and the
 * evolve button. Evolve depends on that stored state, charging the stored cost and setting the
 * stored talent flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiantEvolution_Survival : MonoBehaviour
{
    public GameObject NotEnoughGems;
    public Text Description;
    public GameObject EvolveButton;
    /// <summary>
    /// Per-node highlight and cost objects, addressed by the integer in the clicked node's name.
    /// </summary>
    public List<GameObject> Selectors;
    public List<GameObject> CostLabels;
    /// <summary>
    /// Lock overlays; the reset loop starts at 1, so Locks[0] is left as it is.
    /// </summary>
    public List<GameObject> Locks;
    public List<GameObject> Inactive;

    /// <summary>
    /// One description per talent index 0 to 17, looked up by the parent object's name.
    /// </summary>
    public static string[] descriptions = new string[] {
    "Increases hit points by 5%.", "Increases hit points by 5%.", "Increases hit points by 100.", "Increases hit point by 50.",
    "Increases armor by 10%.", "Increases hit point regeneration by 5 per second.", "Increases hit point regeneration by 10 per second.",
    "Increases hit points by 5%.", "Increases hit points by 5%.", "Increases armor by 5%.", "Increases hit point regeneration by 5 per second.", "Increases hit points by 5%.",
    "Increases armor by 10%.", "Increases hit point by 50.", "Increases hit point regeneration by 10 per second.",
    "Increases hit points by 5%.", "Increases hit points by 100.", "Second Wind: Upon dying, creatures have a 35% chance to heal to full life. Only triggers once."
    };

    /// <summary>
    /// Talent index chosen by the last Select call; Evolve writes to this flag.
    /// </summary>
    int data;
    int selectedIndex;
    /// <summary>
    /// Set by ShowCost and read by Evolve for the affordability check and the deduction.
    /// </summary>
    public int selectedCost;

    private void OnEnable()
    {
        UpdateTreeDisplay();
    }

    public void UpdateTreeDisplay()
    {
        SaveLoadHandler.instance.data.EnsureData();

        // Lock all nodes but the first and dim all, then clear both for each owned talent.
        for (int i = 1; i < Locks.Count; i++)
            Locks[i].SetActive(true);

        for (int i = 0; i < Inactive.Count; i++)
            Inactive[i].SetActive(true);

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[0])
        {
            Inactive[0].SetActive(false);
            Locks[1].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[1])
        {
            Inactive[1].SetActive(false);
            Locks[3].SetActive(false);
        }

        // Owning talent 2 opens nodes 2, 5 and 7 and undims Inactive[3]; the overlay lists are
        // ordered differently from talent indices.
        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[2])
        {
            Inactive[3].SetActive(false);
            Locks[5].SetActive(false);
            Locks[7].SetActive(false);
            Locks[2].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[3])
        {
            Inactive[2].SetActive(false);
            Locks[4].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[4])
        {
            Inactive[4].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[5])
        {
            Inactive[5].SetActive(false);
            Locks[6].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[6])
        {
            Inactive[6].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[7])
        {
            Inactive[7].SetActive(false);
            Locks[8].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[8])
        {
            Inactive[8].SetActive(false);
            Locks[10].SetActive(false);
            Locks[11].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[9])
        {
            Inactive[10].SetActive(false);
            Locks[9].SetActive(false);
            Locks[15].SetActive(false);
        }

        // Locks[15] is cleared here and by talent 9, so either purchase opens that node.
        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[10])
        {
            Inactive[11].SetActive(false);
            Locks[12].SetActive(false);
            Locks[15].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[11])
        {
            Inactive[9].SetActive(false);
            Locks[14].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[12])
        {
            Inactive[14].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[13])
        {
            Inactive[12].SetActive(false);
            Locks[13].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[14])
        {
            Inactive[13].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[15])
        {
            Inactive[15].SetActive(false);
            Locks[16].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[16])
        {
            Inactive[16].SetActive(false);
            Locks[17].SetActive(false);
        }

        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[17])
        {
            Inactive[17].SetActive(false);
        }
    }

    public void Select(GameObject g)
    {
        // Node name gives the list index and parent name gives the talent index; a non-integer
        // name makes int.Parse throw.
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

        // Already-owned talents show only their description: no cost and no evolve button.
        if (SaveLoadHandler.instance.data.GiantsSurvivalTalents[talentIndex])
            return;

        ShowCost(index);
        EvolveButton.SetActive(true);
    }

    public void ShowCost(int index)
    {
        CostLabels[index].SetActive(true);
        // Stored so Evolve charges exactly the price that was displayed.
        selectedCost = SaveLoadHandler.instance.data.GetGiantTalentCost();
        CostLabels[index].GetComponentInChildren<Text>().text = "" + selectedCost;
    }

    public void Evolve()
    {
        // Too few gems: show the warning and stop before any state changes.
        if (Currency.gems < selectedCost)
        {
            NotEnoughGems.SetActive(true);
            return;
        }
        else
        {
            Currency.gems -= selectedCost;
            Currency.instance.gemsText.text = "" + Currency.gems;
            PlayerPrefs.SetInt("Gems", Currency.gems);
        }

        // The flag is set only after the gems have been deducted.
        SaveLoadHandler.instance.data.GiantsSurvivalTalents[data] = true;

        EvolveButton.SetActive(false);
        CostLabels[selectedIndex].SetActive(false);
        // Rebuilds the overlays so nodes gated by this talent appear unlocked.
        UpdateTreeDisplay();
    }
}
