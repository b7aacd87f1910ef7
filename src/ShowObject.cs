/*
 * Shows Object while this component is enabled and hides it afterwards.
 */
using UnityEngine;

public class ShowObject : MonoBehaviour
{
    public GameObject Object;

    void OnEnable()
    {
        Object.SetActive(true);
    }

    void OnDisable()
    {
        Object.SetActive(false);
    }
}
