/*
 * While this object exists, the music on the scene object named "BackgroundMusic" is faded out,
 * and it is faded back in on destroy; if no such object or component is found, nothing happens at
 * either point.
 */
using UnityEngine;

public class MuteBackgroundMusic : MonoBehaviour 
{
    private BackgroundMusic m_bgMusic;
	// Use this for initialization
	void Awake () 
    {
        GameObject g = GameObject.Find("BackgroundMusic");
        if(g != null)
        {
            m_bgMusic = g.GetComponent<BackgroundMusic>();
            if(m_bgMusic != null)
            {
                m_bgMusic.FadeOut();
            }
        }
	}

    private void OnDestroy()
    {
        if (m_bgMusic != null)
        {
            m_bgMusic.FadeIn();
        }
    }
}
