/*
 * Opens a popup by instantiating its prefab under the scene object named "Canvas". That canvas is
 * looked up once in Start, so OpenPopup relies on Start having already run.
 */
using UnityEngine;

public class PopupOpener : MonoBehaviour 
{
    public GameObject popupPrefab;
    protected Canvas m_canvas;
    protected void Start () 
    {
        m_canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
	}
	
    public virtual void OpenPopup() 
    {
        GameObject panel = Instantiate(popupPrefab);
        panel.SetActive(true);
        panel.transform.localScale = Vector3.zero;
        // Passing false keeps the zero local scale under the canvas instead of recomputing it from
        // world space.
        panel.transform.SetParent(m_canvas.transform, false);
        panel.GetComponent<Popup>().Open();
	}
}
