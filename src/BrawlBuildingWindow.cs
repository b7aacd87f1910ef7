/*
 * Fills the five build-menu icons from the brawl picks and shows one tooltip at a time. Each
 * sprite takes two lookups: Selected gives a selector slot, and buildingIndices maps that slot to
 * an index in AllBuildings. Selected needs at least five entries, or the indexing throws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrawlBuildingWindow : MonoBehaviour
{
    public Image building1;
    public Image building2;
    public Image building3;
    public Image building4;
    public Image building5;

    public List<GameObject> tooltips;
    public List<GameObject> selectors;

    public static BrawlBuildingWindow instance;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        for (int a = 0; a < tooltips.Count; a++)
        {
            tooltips[a].SetActive(false);
        }
        for (int a = 0; a < selectors.Count; a++)
        {
            selectors[a].SetActive(false);
        }
        // Resets the construction choice to -1 and blanks its description each time the window
        // opens.
        ConstructBuilding.instance.buildingToBuildIndex = -1;
        ConstructBuilding.instance.buildingDescription.text = string.Empty;

        building1.sprite = BrawlBuildingSelector.instance.AllBuildings[BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[0]]];
        building2.sprite = BrawlBuildingSelector.instance.AllBuildings[BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[1]]];
        building3.sprite = BrawlBuildingSelector.instance.AllBuildings[BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[2]]];
        building4.sprite = BrawlBuildingSelector.instance.AllBuildings[BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[3]]];
        building5.sprite = BrawlBuildingSelector.instance.AllBuildings[BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[4]]];
    }

    public void ShowData(int index)
    {
        for (int a = 0; a < tooltips.Count; a ++)
        {
            // Tooltips are indexed by building index, not by menu slot; e.g. if slot 2 maps to
            // building 17, only tooltip 17 is shown.
            tooltips[a].SetActive(a == BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[index]]);
        }
    }
}
