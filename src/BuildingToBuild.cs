/*
 * Handles a tap on a build-menu entry: it turns the entry's position in the list into a global
 * building index and writes the entry's cost into ConstructBuilding's description.
 */
using UnityEngine;

public class BuildingToBuild : MonoBehaviour
{
    public void SelectBuilding()
    {
        int index = transform.GetSiblingIndex();

        // With race index -1, the slot maps through the brawl picks; otherwise the building counts
        // of all earlier races are added, e.g. race 2, slot 3, with five buildings per race gives
        // 13.
        if (GameEngine.playerRaceIndex == -1)
        {
            index = BrawlBuildingSelector.instance.buildingIndices[BrawlBuildingSelector.instance.Selected[index]];
        }
        else
        {
            for (int a = 0; a < RaceData.BuildingCost.Count; a++)
            {
                if (a == GameEngine.playerRaceIndex) { break; }
                index += RaceData.BuildingCost[a].Length;
            }
        }

        ConstructBuilding.instance.descriptionBuildingIndex = transform.GetSiblingIndex();
        ConstructBuilding.instance.buildingToBuildIndex = index;

        int cost = 0;

        if (GameEngine.playerRaceIndex == -1)
        {
            cost = RaceData.Brawl_Buildings[transform.GetSiblingIndex()];
        }
        else
        {
            cost = RaceData.BuildingCost[GameEngine.playerRaceIndex][transform.GetSiblingIndex()];
        }

        // Race 1 takes a discount from save data; e.g. cost 300 with a factor of 0.1 becomes 270.
        if (GameEngine.playerRaceIndex == 1)
        {
            cost = (int)(cost * (1 - SaveLoadHandler.instance.data.Giants_BuildingCost()));
        }

        ConstructBuilding.instance.buildingDescription.text = "         " + cost;
    }
}
