/*
 * Toggles an Image between two sprites on each call. It starts in the enabled state, so the first
 * call shows the disabled sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwapper : MonoBehaviour
{
    public Sprite enabledSprite;
    public Sprite disabledSprite;

    private bool m_swapped = true;
    private Image m_image;

    public void Awake()
    {
        // Needs an Image on the same object, because SwapSprite uses it without a check.
        m_image = GetComponent<Image>();
    }

    public void SwapSprite()
    {
        if (m_swapped)
        {
            m_swapped = false;
            m_image.sprite = disabledSprite;
        }
        else
        {
            m_swapped = true;
            m_image.sprite = enabledSprite;
        }
    }
}
