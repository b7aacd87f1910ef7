/*
 * Rolls a random starting gold amount each time this panel is enabled and uses it to set the
 * starting gold and income of both the player and the computer opponent. It then counts a number
 * in goldDisplay up to that amount, one step per frame, and shows the close button once the count
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingGoldGenerator : MonoBehaviour
{
    public static StartingGoldGenerator instance;
    public Text goldDisplay;
    public int goldRNG;
    public int gold;
    public GameObject closeButton;

    private void Awake()
    {
        instance = this;    
    }

    private void OnEnable()
    {
        // The integer overload of Random.Range excludes its upper bound, so goldRNG is 8 to 109
        // and the target gold is 80 to 1090.
        goldRNG = Random.Range(8, 110);
        goldDisplay.text = "0";
        SetGold();
        closeButton.SetActive(false);
    }

    public void SetGold()
    {
        if (MainMenu.instance.ChosenOpponent == null)
            return;

        gold = 0;
        GameEngine.playerIncome = 5;
        GameEngine.playerGold = goldRNG * 10;
        GameEngine.playerGold = (GameEngine.playerGold * (100 + PlayerPrefs.GetInt("ExtraGold")) / 100);

        ComputerPlayer.income = 5 + UnityEngine.Random.Range(0, 3);
        ComputerPlayer.gold = goldRNG * 10;
        ComputerPlayer.gold = (ComputerPlayer.gold * (100 + MainMenu.instance.ChosenOpponent.extraGold) / 100);
    }

    private void Update()
    {
        if(gold == goldRNG * 10)
        {
            closeButton.SetActive(true);
            return;
        }

        gold = int.Parse(goldDisplay.text);
        // Each frame adds a fortieth of the target, using integer division. For goldRNG 8 the step
        // is 80/40 = 2, so the count reaches 80 after 40 frames.
        gold += (goldRNG * 10)/40;
        if(gold >= goldRNG * 10)
        {
            gold = goldRNG * 10;
        }
        goldDisplay.text = gold.ToString();
    }
}
