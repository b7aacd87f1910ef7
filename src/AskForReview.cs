/*
 * Shows a review prompt when a saved flag and countdown allow it, and opens the store listing when
 * the player accepts; both values persist in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AskForReview : MonoBehaviour
{
    public GameObject ReviewWindow;

    public static AskForReview instance;

    private void Awake()
    {
        instance = this;
    }

    public void OpenReview()
    {
        // PlayerPrefs returns 0 for missing keys, so a fresh install prompts at once; each prompt
        // resets the countdown to 50.
        if (PlayerPrefs.GetInt("Review") == 0 && PlayerPrefs.GetInt("ReviewPromptNext") <= 0)
        {
            ReviewWindow.SetActive(true);
            PlayerPrefs.SetInt("ReviewPromptNext", 50);
        }
    }

    public void GoToStore()
    {
        PlayerPrefs.SetInt("Review", 1);
        PlayerPrefs.SetInt("ReviewPromptNext", 1000000);

        Application.OpenURL("market://details?id=com.zalvotix.kingdomwars");
    }
}
