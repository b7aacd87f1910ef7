/*
 * Lets the player pick one of four gem and gold bet tiers, highlights the choice and stores the
 * amounts in static fields; enabling the window resets both bets to tier 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class BetWindow : MonoBehaviour
{
    public int[] gemsBets = { 0, 5, 15, 30 };
    public int[] goldBets = { 0, 100, 300, 500 };

    public List<GameObject> GemSelections;
    public List<GameObject> GoldSelections;

    public static int GemBet;
    public static int GoldBet;

    public GameObject error;

    private void OnEnable()
    {
        SelectGemBet(0);
        SelectGoldBet(0);
    }

    public void SelectGemBet(int index)
    {
        // An unaffordable tier only shows the error, leaving the previous highlight and bet
        // unchanged.
        if (Currency.gems < gemsBets[index])
        {
            error.SetActive(true);
            return;
        }
        for (int a = 0; a < GemSelections.Count; a++)
        {
            GemSelections[a].SetActive(a == index);
        }
        GemBet = gemsBets[index];
    }
    public void SelectGoldBet(int index)
    {
        if (Currency.gold < goldBets[index])
        {
            error.SetActive(true);
            return;
        }
        for (int a = 0; a < GoldSelections.Count; a++)
        {
            GoldSelections[a].SetActive(a == index);
        }
        GoldBet = goldBets[index];
    }

  
}
