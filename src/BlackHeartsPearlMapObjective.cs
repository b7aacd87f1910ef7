/*
 * Counts down a random delay; each time it expires, it spawns a burst of 7 to 13 coins, one every
 * 0.08 seconds, then restarts with a longer delay.
 */
using UnityEngine;
using UnityEngine.UI;


public class BlackHeartsPearlMapObjective : MonoBehaviour
{
    int time;
    public Text label;
    public int count;
    int coinsSummoned;

    private void OnEnable()
    {
        count = 0;
        // The first wave comes after about 20 to 170 seconds.
        time = (int)(Random.value * 150) + 20;
        Invoke("Time", 0);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }

    public void Time()
    {
        time--;
        int min = time / 60;
        int sec = time - 60 * min;
        string _timeString = min + ":";
        if (sec < 10) _timeString += "0";
        _timeString += sec;
        label.text = _timeString;

        if (time == 0)
        {
            time = (int)(Random.value * 200) + 20;
            // Each later wave adds 60 seconds per earlier wave; e.g. the third expiry (count 2)
            // adds 120 seconds.
            time += 60 * count;
            count++;
            coinsSummoned = (int)(Random.value * 7) + 7;
            Invoke("CreateCoin", 0);
        }
        
        Invoke("Time", 1);
    }

    public void CreateCoin()
    {
        // CreateCoin keeps invoking itself until the burst counter runs out.
        if (coinsSummoned <= 0) return;
        
        coinsSummoned--;
        GameEngine.instance.SpawnCoinBlackHeartsPearl();

        Invoke("CreateCoin", 0.08f);
    }
       
}
