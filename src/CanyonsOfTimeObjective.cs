/*
 * At intervals, slows every unit on both sides by a random factor and flashes the screen. Units
 * whose animation speed drops below a threshold are removed, and the opposing side gains gold. The
 * countdown shows as m:ss and reschedules itself each second. Slowdowns compound, because each one
 * multiplies the units' current values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanyonsOfTimeObjective : MonoBehaviour
{
    int time;
    public Text label;

    public static float timeFactor = 0.45f;

    public Image flash;

    public int count;
    public GameObject FadeOutOfExistence;
    public Transform land;

    private void OnEnable()
    {
        // Range 15 to 59; the tick at time 0 already decrements, so the first event comes 14 to 58
        // seconds after enabling.
        time = Random.Range(15, 60);
        Invoke("Time", 0);
        flash.color = new Color(flash.color.r, flash.color.g, flash.color.b, 0);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }

    private void Update()
    {
        // Fades the flash by 0.01 alpha per frame, so a full flash lasts about 100 frames.
        if (flash.color.a == 0) return;

        flash.color = new Color(flash.color.r, flash.color.g, flash.color.b, flash.color.a - 0.01f);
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
            count++;
            // Delays grow: 12 to 29 seconds plus 3 per event, plus 40 after the twelfth; e.g.
            // count 13 gives 12–29 + 39 + 40.
            time = Random.Range(12, 30);
            time += count * 3;
            if (count > 12) { time += 40; }
            // The chance of a mild factor (0.5 to 0.75) starts at 74% on the first event and falls
            // 1% per event; otherwise a strong factor (0.1 to 0.5) is used.
            if (Random.value < 0.75f - count * 0.01f)
            {
                timeFactor = Random.Range(0.5f, 0.75f);
            }
            else
            {
                timeFactor = Random.Range(0.1f, 0.5f);
            }
            // Stronger slowdowns give a more opaque flash; e.g. a factor of 0.3 sets alpha to 0.7.
            flash.color = new Color(flash.color.r, flash.color.g, flash.color.b, 1 - timeFactor);
            SlowTime();
        }
        Invoke("Time", 1);
    }

    void SlowTime()
    {
        for (int a = 0; a < UnitEngine.instance.PlayerUnits.Count; a++)
        {
            if (UnitEngine.instance.PlayerUnits[a] == null) { continue; }
            if (UnitEngine.instance.PlayerUnits[a].animation == null) { continue; }
            // Projectiles keep their speed.
            if (UnitEngine.instance.PlayerUnits[a].projectile) { continue; }
            // Animation scale and speed are multiplied and the cooldown divided, so events stack;
            // e.g. starting from 1, two factors of 0.5 leave TimeScale at 0.25 and quadruple the
            // cooldown.
            UnitEngine.instance.PlayerUnits[a].animation.AnimationState.TimeScale *= timeFactor;

            UnitEngine.instance.PlayerUnits[a].speed *= timeFactor;
            UnitEngine.instance.PlayerUnits[a].attackCooldown /= timeFactor;
            // Below 0.2, the unit gets a fade effect; the effect is reparented to the land so it
            // outlives the unit, and it is destroyed after 13.5 seconds.
            if (UnitEngine.instance.PlayerUnits[a].animation.AnimationState.TimeScale < 0.2f)
            {
                GameObject fadeEffect = Instantiate(FadeOutOfExistence);
                fadeEffect.transform.SetParent(UnitEngine.instance.PlayerUnits[a].gameObject.transform);
                fadeEffect.transform.localScale = Vector3.one * 2.5f;
                fadeEffect.transform.localPosition = new Vector3(0, 0, -100);
                fadeEffect.transform.SetParent(land);
                Destroy(fadeEffect, 13.5f);

                // Removing a player unit this way gives the computer player 5 gold.
                UnitEngine.instance.PlayerUnits[a].currentHitPoints = -26000;
                ComputerPlayer.gold += 5;
            }
        }

        for (int a = 0; a < UnitEngine.instance.EnemyUnits.Count; a++)
        {
            if (UnitEngine.instance.EnemyUnits[a] == null) { continue; }
            if (UnitEngine.instance.EnemyUnits[a].animation == null) { continue; }
            if (UnitEngine.instance.EnemyUnits[a].projectile) { continue; }
            UnitEngine.instance.EnemyUnits[a].animation.AnimationState.TimeScale *= timeFactor;

            UnitEngine.instance.EnemyUnits[a].speed *= timeFactor;
            UnitEngine.instance.EnemyUnits[a].attackCooldown /= timeFactor;
            // Enemy units use a lower threshold of 0.18, and each removal gives the player 5 gold.
            if (UnitEngine.instance.EnemyUnits[a].animation.AnimationState.TimeScale < 0.18f)
            {
                GameObject fadeEffect = Instantiate(FadeOutOfExistence);
                fadeEffect.transform.SetParent(UnitEngine.instance.EnemyUnits[a].gameObject.transform);
                fadeEffect.transform.localScale = Vector3.one * 2.5f;
                fadeEffect.transform.localPosition = new Vector3(0, 0, -100);
                fadeEffect.transform.SetParent(land);
                Destroy(fadeEffect, 13.5f);

                UnitEngine.instance.EnemyUnits[a].currentHitPoints = -26000;
                GameEngine.playerGold += 5;
            }
        }
    }
}
