/*
 * Singleton popup: Display activates it and shows the points, so 120 reads "120 Rank Points".
 */
using UnityEngine;
using UnityEngine.UI;

public class RankedDialog : MonoBehaviour
{
    public static RankedDialog instance;
    public Text text;

    void Awake()
    {
        instance = this;
    }

    public void Display(int rankPts)
    {
        gameObject.SetActive(true);
        text.text = rankPts + " Rank Points";
    }
}
