/*
 * Has empty enable and disable callbacks and holds no state.
 */
using UnityEngine;

public class UIComponent : MonoBehaviour
{
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
}
