/*
 * Singleton popup that lists gained gold and gems with a leading plus. Display takes gems before
 * gold, and shows nothing if goldText is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDialog : MonoBehaviour
{
    public static RewardDialog instance;
    public Text goldText;
    public Text gemsText;

    void Awake()
    {
        instance = this;
    }

    public void Display(int gems, int gold)
    {
        if(goldText == null)
		{
            return;
		}
        goldText.text = "+" + gold.ToString();
        gemsText.text = "+" + gems.ToString();
        gameObject.SetActive(true);
    }
}
