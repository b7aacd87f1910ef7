/*
 * Displays a summon chance rerolled every 20 ticks by a one-second, self-rescheduling Invoke;
 * enabling starts at 40 to 69 percent, each reroll picks 30 to 99, and disabling cancels the loop
 * and zeroes the static chance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldenvaleObjective : MonoBehaviour
{
    int time;
    public static int summonChance;
    public Text label;
    public int count;

    private void OnEnable()
    {
        count = 0;
        time = 20;
        Invoke("Time", 0);
        summonChance = UnityEngine.Random.Range(40, 70);
    }

    private void OnDisable()
    {
        CancelInvoke();
        summonChance = 0;
    }

    public void Time()
    {
        label.text = summonChance + "%";

        time--;
        int minutes = time / 60;
        int seconds = time - minutes * 60;

        string thisTime = "" + minutes + ":";
        if (seconds < 10)
            thisTime += "0";

        thisTime += "" + seconds;

        if(time == 0)
        {
            time = 20;
            summonChance = UnityEngine.Random.Range(30, 100);
        }

        Invoke("Time", 1);
    }
}
