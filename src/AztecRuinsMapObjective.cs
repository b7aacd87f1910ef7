/*
 * Runs a repeating 45-second countdown shown as m:ss. Each time it reaches zero, both sides take
 * damage and three random units are killed, with each pick weighted toward the side that has more
 * units.
 */
using UnityEngine;
using UnityEngine.UI;


public class AztecRuinsMapObjective : MonoBehaviour
{
    int time;
    public Text label;
    public int count;
    int coinsSummoned;

    private void OnEnable()
    {
        count = 0;
        time = 45;
        Invoke("Time", 0);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }

    public void Time()
    {
        // The decrement comes first, so the first label reads 0:44; e.g. 75 seconds gives min 1,
        // sec 15 and the label 1:15.
        time--;
        int min = time / 60;
        int sec = time - 60 * min;
        string _timeString = min + ":";
        if (sec < 10) _timeString += "0";
        _timeString += sec;
        label.text = _timeString;

        if (time == 0)
        {
            time = 45;
            Sacrifice();
        }

        // Reschedules itself each second until OnDisable cancels the chain.
        Invoke("Time", 1);
    }

    void Sacrifice()
    {
        // The player's share of all units; e.g. 6 player and 4 enemy units give 0.6, so each of
        // the three picks hits a player unit with a 60% chance.
        float playerShare = (float)UnitEngine.instance.PlayerUnits.Count / (UnitEngine.instance.PlayerUnits.Count + UnitEngine.instance.EnemyUnits.Count);
        DamagePlayer.instance.DealDamage();
        DamageEnemy.instance.DealDamage();
        for (int a = 0; a < 3; a++)
        {
            if (Random.value < playerShare)
            {
                // Scaling by 0.99 keeps the index below Count; with an empty list the index is 0,
                // and the check below skips that pick.
                int index = (int)(Random.value * 0.99f * UnitEngine.instance.PlayerUnits.Count);
                if (index >= UnitEngine.instance.PlayerUnits.Count) { continue; }
                UnitEngine.instance.PlayerUnits[index].currentHitPoints = -10000;
            }
            else
            {
                int index = (int)(Random.value * 0.99f * UnitEngine.instance.EnemyUnits.Count);
                if (index >= UnitEngine.instance.EnemyUnits.Count) { continue; }
                UnitEngine.instance.EnemyUnits[index].currentHitPoints = -10000;
            }
        }
    }
}
