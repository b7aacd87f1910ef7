/*
 * Toggles an Image between two colors each time SwapColor is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSwapper : MonoBehaviour 
{
    public Color enabledColor;
    public Color disabledColor;

    private Image m_image;
    /// <summary>
    /// Starts true, so the first call applies disabledColor; until then the image keeps its
    /// authored color.
    /// </summary>
    private bool m_swapped = true;

    private void Awake()
    {
        m_image = GetComponent<Image>();
    }

    public void SwapColor()
    {
        if (m_swapped)
        {
            m_swapped = false;
            m_image.color = disabledColor;
            return;
        }

        m_swapped = true;
        m_image.color = enabledColor;
    }
}
