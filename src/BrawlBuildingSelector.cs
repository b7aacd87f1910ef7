/*
 * Sets up brawl picks. When enabled, it deals random buildings into the icon slots with jittered
 * prices and lets the player toggle slots. When the game starts, it writes the chosen prices into
 * RaceData.Brawl_Buildings. Selected holds slot indices in click order, and only its last five
 * entries count; BrawlBuildingWindow and BuildingToBuild read them through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrawlBuildingSelector : MonoBehaviour
{
    public static BrawlBuildingSelector instance;

    public List<Image> buildingIcons;
    public List<int> buildingIndices;
    public List<Text> buildingCosts;

    public List<GameObject> selections;

    public List<int> Selected;

    public GameObject GreyOut;
    public GameObject BetWindow;

    public List<Sprite> AllBuildings;

    /// <summary>
    /// Base price for each building index; entries past index 28 are never drawn in OnEnable.
    /// </summary>
    public static int[] costs = new int[] {
        115,
        335,
        550,
        675,
        1100,
        150,
        300,
        500,
        700,
        1600,
        120,
        185,
        350,
        705,
        1400,
        75,
        165,
        295,
        650,
        900,
        110,
        225,
        245,
        600,
        905,
        145,
        1800,
        310,
        1250,
        800,
        305,
        2500
    };

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        BetWindow.SetActive(true);
        Selected = new List<int>();
        buildingIndices = new List<int>();

        RaceData.ComputerBrawl_Buildings[0] = 0;
        for (int a = 0; a < buildingIcons.Count; a++)
        {
            // The integer Random.Range excludes 29, so indices 0 to 28 can come up, and a building
            // may fill more than one slot.
            int index = Random.Range(0, 29);
            buildingIcons[a].sprite = AllBuildings[index];
            buildingIndices.Add(index);

            int cost = costs[index];
            // Jitters the price by up to 15% and rounds down to a multiple of 5; e.g. 335 × 1.07 =
            // 358, which becomes 355.
            cost = (int)(cost * Random.Range(0.85f, 1.15f));
            cost = cost / 5 * 5;
            buildingCosts[a].text = cost.ToString();
        }

        GreyOut.SetActive(true);
        for (int a = 0; a < selections.Count; a++)
        {
            selections[a].SetActive(false);
        }
    }

    public void SelectBuilding(int index)
    {
        // Unselecting rebuilds the list from the last five entries minus this slot, so older
        // entries beyond five are dropped as well.
        if (selections[index].activeSelf)
        {
            List<int> temp = new List<int>();
            for (int a = Mathf.Max(Selected.Count - 5, 0); a < Selected.Count; a++)
            {
                temp.Add(Selected[a]);
            }
            temp.Remove(index);
            Selected = temp;
        }
        else
        {
            // A sixth pick is appended, and the oldest of the visible five loses its highlight
            // below.
            Selected.Add(index);
        }

        for (int a = 0; a < selections.Count; a ++)
        {
            selections[a].SetActive(false);
        }
        for (int a = Mathf.Max(Selected.Count - 5, 0); a < Selected.Count; a++)
        {
            selections[Selected[a]].SetActive(true);
        }
        // The grey-out overlay stays up while fewer than five slots are picked.
        GreyOut.SetActive(Selected.Count < 5);
    }

    public void StartGame()
    {
        List<int> temp = new List<int>();
        for (int a = Mathf.Max(Selected.Count - 5, 0); a < Selected.Count; a++)
        {
            temp.Add(Selected[a]);
        }
        Selected = temp;

        for (int a = 0; a < Selected.Count; a ++)
        {
            // Prices are read back from the labels, so the jittered price shown is the one stored,
            // in pick order.
            RaceData.Brawl_Buildings[a] = int.Parse(buildingCosts[Selected[a]].text);
        }
    }
}
