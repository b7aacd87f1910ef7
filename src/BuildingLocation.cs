/*
 * Makes this transform the construction target and moves the selection highlight onto it; tapping
 * the same location a second time opens the building window.
 */
using UnityEngine;

public class BuildingLocation : MonoBehaviour
{
    public void SetSelection()
    {
        if (ConstructBuilding.instance.selectionLocation == transform)
        {
            ConstructBuilding.instance.buildingWindow.SetActive(true);
        }
        ConstructBuilding.instance.selectionLocation = transform;
        ConstructBuilding.instance.selectionImage.transform.SetParent(transform);
        ConstructBuilding.instance.selectionImage.transform.localPosition = Vector3.zero;
    }
}
