/*
 * Keeps a UI Toggle and AudioListener.volume in step, storing 1 or 0 under PlayerPrefs "Volume".
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour {

	/// <summary>
	/// While false, AdjustMusicVolume ignores Toggle changes, such as those made when Start sets
	/// isOn.
	/// </summary>
	private bool set = true;

	public void Start ()
	{
		set = false;

		AudioListener.volume = PlayerPrefs.GetInt ("Volume", 1);
		if (PlayerPrefs.GetInt ("Volume", 1) == 1) {
			GetComponent<Toggle> ().isOn = true;
		} else {
			GetComponent<Toggle> ().isOn = false;
		}

		set = true;
	}

	public void AdjustMusicVolume()
	{
		if (set) {
			bool muted = !GetComponent<Toggle> ().isOn;
		
			if (muted) {
				AudioListener.volume = 0;
			} else {
				AudioListener.volume = 1;
			}

			// The saved int is always 0 or 1 because volume is set only to those values.
			PlayerPrefs.SetInt("Volume", (int)AudioListener.volume);
		}
	}
}
