using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class FadeInRed : MonoBehaviour {

    public float max;
    private Image i;

    void Awake()
    {
        i = gameObject.GetComponent<Image>();
    }

	/// <summary>
	/// Every enable restarts the fade from fully transparent.
	/// </summary>
	void OnEnable () {
		if (i != null) {
            i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
		}
		InvokeRepeating ("Alpha", 0f, 0.03f);
	}

	void OnDisable()
	{
		CancelInvoke ();
	}
		
	private void Alpha () {

        if (i == null)
        {
            return;
        }

        if (i.color.a >= max)
        {
            return;
        }

        // Adds 0.5 alpha per second. The last step can pass max by up to 0.015.
        i.color = new Color (i.color.r,i.color.g,i.color.b, i.color.a + 0.015f);
	}
}
