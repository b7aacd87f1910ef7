/*
 * On enable, shows the stored difficulty in the attached Dropdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreserveDifficulty : MonoBehaviour {

	void OnEnable()
	{
		Dropdown d = GetComponent<Dropdown> ();
		d.value = InitiateGame.Difficulty;
		// Redraws the caption to match the value assigned above.
		d.RefreshShownValue ();
	}
}
