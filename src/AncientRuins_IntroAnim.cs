/*
 * Plays an intro sequence when enabled. It shows the icon and selector of the first unlocked race
 * in a fixed order and sets GameEngine.playerRaceIndex to match, hides the title, circles, glows
 * and VS marker, and zooms three layers down from enlarged scales to 1. ScaleImages reschedules
 * itself every 0.02 s until all layers reach 1. A chain of Invoke calls then reveals the title,
 * then the circles and glows, then the VS marker. OnDisable cancels pending invokes, so
 * re-enabling restarts the sequence from the beginning.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class AncientRuins_IntroAnim : MonoBehaviour {

	public GameObject Background;
	public GameObject Middle;
	public GameObject Front;


	public GameObject TitleObject;
	public GameObject VsObject;

	public GameObject EnemyCircle;
	public GameObject EnemyGlow;

	public GameObject PlayerCircle;
	public GameObject PlayerGlow;

	public GameObject MarshIcon;
	public GameObject GiantIcon;
	public GameObject MagmaIcon;
	public GameObject UndeadIcon;
    public GameObject MechIcon;

    public GameObject MarshSelector;
    public GameObject GiantSelector;
    public GameObject MagmaSelector;
    public GameObject UndeadSelector;
    public GameObject MechSelector;

	/// <summary>
	/// Amount each layer's scale shrinks per ScaleImages step.
	/// </summary>
	float BackDelta;
	float MiddleDelta;
	float FrontDelta;

	private int count;
	private float speed = 0.1f;
	private float direction = -1;

	void OnEnable () {
		// A zero-delay Invoke still runs later rather than at once, so the first step sees the
		// scales and deltas set below.
		Invoke ("ScaleImages", 0);

        MarshIcon.SetActive(false);
        GiantIcon.SetActive(false);
        MagmaIcon.SetActive(false);
        UndeadIcon.SetActive(false);
        MechIcon.SetActive(false);

        MarshSelector.SetActive(false);
        GiantSelector.SetActive(false);
        MagmaSelector.SetActive(false);
        UndeadSelector.SetActive(false);
        MechSelector.SetActive(false);

        // Races are checked in the order Marsh, Giants, Magma, Undead, Mech, and only the first
        // unlocked one is shown; if none is unlocked, playerRaceIndex keeps its previous value and
        // every icon stays hidden.
        if (PlayerPrefs.GetInt("MarshUnlocked") == 1)
        {
            GameEngine.playerRaceIndex = 0;
            MarshIcon.SetActive(true);
            MarshSelector.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("GiantsUnlocked") == 1)
        {
            GameEngine.playerRaceIndex = 1;
            GiantIcon.SetActive(true);
            GiantSelector.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("MagmaUnlocked") == 1)
        {
            GameEngine.playerRaceIndex = 2;
            MagmaIcon.SetActive(true);
            MagmaSelector.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("UndeadUnlocked") == 1)
        {
            GameEngine.playerRaceIndex = 3;
            UndeadIcon.SetActive(true);
            UndeadSelector.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("MechUnlocked") == 1)
        {
            GameEngine.playerRaceIndex = 4;
            MechIcon.SetActive(true);
            MechSelector.SetActive(true);
        }

        VsObject.SetActive (false);
		PlayerCircle.SetActive (false);
		PlayerGlow.SetActive (false);
		EnemyCircle.SetActive (false);
		EnemyGlow.SetActive (false);
		TitleObject.SetActive (false);

        Background.transform.localScale = Vector3.one*1.15f;
		Middle.transform.localScale = Vector3.one*2;
		Front.transform.localScale = Vector3.one*6;

		count = 0;

		// The deltas make each layer take about 30 steps: 0.15/0.005, 1/(1/30) and 5/(1/6), so all
		// three settle together after about 0.6 s.
		BackDelta = 5.0f/1000.0f;
		MiddleDelta = 100.0f / 3000.0f;
		FrontDelta = 500.0f / 3000.0f;

	}

	public void ScaleImages()
	{
		// A layer stops shrinking once it is at or below 1, but its last step can overshoot
		// slightly below 1.
		if (Background.transform.localScale.x > 1) {
			Background.transform.localScale = Background.transform.localScale - Vector3.one * BackDelta;
		}

		if (Middle.transform.localScale.x > 1) {
			Middle.transform.localScale = Middle.transform.localScale - Vector3.one * MiddleDelta;
		}

		if (Front.transform.localScale.x > 1) {
			Front.transform.localScale = Front.transform.localScale - Vector3.one * FrontDelta;
		}

		// Anything within 1.01 counts as done, which absorbs float drift; all three are then
		// snapped to exactly 1 before the text is revealed.
		if (Background.transform.localScale.x <= 1.01f) {
			if (Middle.transform.localScale.x <= 1.01f) {
				if (Front.transform.localScale.x <= 1.01f) {
					Background.transform.localScale = Vector3.one;
					Middle.transform.localScale = Vector3.one;
					Front.transform.localScale = Vector3.one;
					Invoke ("ShowText", 0.25f);
					return;
				}
			}
		}

		Invoke ("ScaleImages", 0.02f);
	}


	public void ShowText()
	{
		TitleObject.SetActive (true);
        Invoke ("ShowPlayerSelectors", 0.25f);
	}

	public void ShowPlayerSelectors()
	{
		PlayerCircle.SetActive (true);
		PlayerGlow.SetActive (true);
		EnemyCircle.SetActive (true);
		EnemyGlow.SetActive (true);
		Invoke ("ShowVS", 0.33f);
	}

	public void ShowVS()
	{
		VsObject.SetActive (true);
	}

	void OnDisable()
	{
		CancelInvoke ();
	}
}
