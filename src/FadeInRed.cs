/*
 * Fades the attached Image in from transparent each time the object is enabled. Alpha resets to 0
 * and then rises by 0.015 every 0.03 s until it reaches max; disabling stops the repeat.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class FadeInRed : MonoBehaviour {

    public float max;
    private Image image;

    void Awake()
    {
        image = gameObject.GetComponent<Image>();
    }

	void OnEnable () {
		if (image != null) {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
		}
		InvokeRepeating ("Alpha", 0f, 0.03f);
	}

	void OnDisable()
	{
		CancelInvoke ();
	}
		
	private void Alpha () {

        if (image == null)
        {
            return;
        }

        // E.g. a max of 0.6 is reached after 40 steps, about 1.2 s; the last step can overshoot by
        // up to 0.015.
        if (image.color.a >= max)
        {
            return;
        }

        image.color = new Color (image.color.r,image.color.g,image.color.b, image.color.a + 0.015f);
	}
}
