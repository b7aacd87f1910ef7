/*
 * Hides all six race panels on enable, then shows Brawl when playerRaceIndex is -1, or else the
 * child at that index, so child order must match race indices.
 */
using UnityEngine;

public class ShowCorrectBuildingPanel : MonoBehaviour
{
    public GameObject Marsh, Giants, Magma, Undead, Mech, Brawl;
    
    void OnEnable()
    {
        Brawl.SetActive(false);
        Marsh.SetActive(false);
        Giants.SetActive(false);
        Magma.SetActive(false);
        Undead.SetActive(false);
        Mech.SetActive(false);
        if(GameEngine.playerRaceIndex == -1)
        {
            Brawl.SetActive(true);
        }
        else
        {
            transform.GetChild(GameEngine.playerRaceIndex).gameObject.SetActive(true);
        }

    }
}
