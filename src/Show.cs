/*
 * Mirrors this object's active state onto target, if one is set.
 */
using UnityEngine;

public class Show : MonoBehaviour
{
    public GameObject target;

    void OnEnable()
    {
        if (target != null)
        {
            target.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (target != null)
        {
            target.SetActive(false);
        }
    }

}
