/*
 * Shows a panel that names the chosen map and marks, for the player side and the enemy side,
 * whether that side's race gains, loses or is unaffected there. Display first clears every
 * indicator through SetToFalse, then lights the race portraits and one indicator per side for the
 * recognised map and race values, and stores the matching multiplier in two static fields. Those
 * statics are the panel's output. They keep their last written value between calls, so code
 * reading them gets the figures from the most recent Display that reached a matching branch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapStrengthWeakness : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last and stays null until one has.
    /// </summary>
    public static MapStrengthWeakness instance;


    /// <summary>
    /// Race portraits indexed by race number. Display enables only the entry whose index equals the
    /// race passed in, so a race outside the list leaves every portrait hidden.
    /// </summary>
    public List<GameObject> Player;
    public List<GameObject> Enemy;

    #region Player

    /// <summary>
    /// One indicator per percentage. The number in each name matches the multiplier Display writes
    /// when it shows it, e.g. Player_Plus_5 goes with 1.05, Player_Minus_10 with 0.9 and
    /// Player_Nuetral with 1.
    /// </summary>
    public GameObject Player_Plus_5;
    public GameObject Player_Plus_10;
    public GameObject Player_Plus_15;
    public GameObject Player_Minus_5;
    public GameObject Player_Minus_10;
    public GameObject Player_Minus_15;
    public GameObject Player_Nuetral;
    #endregion
    #region Enemy

    /// <summary>
    /// Enemy counterparts of the player indicators. Every map branch in Display applies the same
    /// race rules to both sides, so a race gets the same indicator and multiplier whichever side it
    /// is on.
    /// </summary>
    public GameObject Enemy_Plus_5;
    public GameObject Enemy_Plus_10;
    public GameObject Enemy_Plus_15;
    public GameObject Enemy_Minus_5;
    public GameObject Enemy_Minus_10;
    public GameObject Enemy_Minus_15;
    public GameObject Enemy_Nuetral;

    #endregion

    /// <summary>
    /// Receives the map name in Display. An unrecognised MapIndex leaves its previous text in
    /// place.
    /// </summary>
    public Text mapTitle;

    /// <summary>
    /// A multiplier around 1, formed as 1 plus the percentage, so 0.05 * -1 gives 0.95. It is
    /// static so it can be read without a reference to the panel. Only Display writes it, and a map
    /// or race with no matching branch leaves the old value untouched.
    /// </summary>
    public static float playerMapLifeChange;
    public static float enemyMapLifeChange;

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Branches on MapIndex 0 to 8. Each branch sets the title, turns on one player and one enemy
    /// indicator, writes both multipliers and returns. For MapIndex 1, PlayerRace 2 and EnemyRace
    /// 0, the title becomes "Molten Core", Player_Plus_15 shows with playerMapLifeChange 1.15, and
    /// Enemy_Minus_10 shows with enemyMapLifeChange 0.9.
    /// </summary>
    public void Display(int PlayerRace, int EnemyRace, int MapIndex) {
        gameObject.SetActive(true);
        // The branches below only switch indicators on, so without this reset the indicators from
        // an earlier call would stay visible next to the new ones.
        SetToFalse();

        for (int i = 0; i < Player.Count; i++) {
            Player[i].SetActive(i == PlayerRace);
        }

        for (int i = 0; i < Enemy.Count; i++) {
            Enemy[i].SetActive(i == EnemyRace);
        }

        // Maps 0, 1, 2 and 5 test races 0 to 4 one at a time with no fallback. A race number
        // outside that range shows no indicator there and keeps its previous multiplier. Maps 3,
        // 4, 6 and 7 use an else, so any other race is neutral on them.
        if (MapIndex == 0) {
            mapTitle.text = "Ancient Ruins";
            // On this map races 0 and 3 both gain 5% (1.05), race 1 loses 5% (0.95), and races 2
            // and 4 stay at 1.
            if (PlayerRace == 0) {
                Player_Plus_5.SetActive(true);
                playerMapLifeChange = 1f + (0.05f);
            }
            if (PlayerRace == 1) {
                Player_Minus_5.SetActive(true);
                playerMapLifeChange = 1f + (0.05f * -1);
            }
            if (PlayerRace == 2) {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }
            if (PlayerRace == 3) {
                Player_Plus_5.SetActive(true);
                playerMapLifeChange = 1f + (0.05f);
            }
            if (PlayerRace == 4) {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1f;
            }

            if (EnemyRace == 0) {
                Enemy_Plus_5.SetActive(true);
                enemyMapLifeChange = 1f + (0.05f);
            }
            if (EnemyRace == 1) {
                Enemy_Minus_5.SetActive(true);
                enemyMapLifeChange = 1f + (0.05f * -1);
            }
            if (EnemyRace == 2) {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1f;
            }
            if (EnemyRace == 3) {
                Enemy_Plus_5.SetActive(true);
                enemyMapLifeChange = 1f + (0.05f);
            }
            if (EnemyRace == 4) {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1f;
            }
            return;
        }
        // Race 0 drops to 0.9, race 2 rises to 1.15, and races 1, 3 and 4 stay at 1.
        if (MapIndex == 1) {
            mapTitle.text = "Molten Core";
            if (PlayerRace == 0) {
                Player_Minus_10.SetActive(true);
                playerMapLifeChange = 1f + (0.1f * -1);
            }
            if (PlayerRace == 1 || PlayerRace == 3 || PlayerRace == 4) {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }
            if (PlayerRace == 2) {
                Player_Plus_15.SetActive(true);
                playerMapLifeChange = 1f + (0.15f);
            }
            if (EnemyRace == 0) {
                Enemy_Minus_10.SetActive(true);
                enemyMapLifeChange = 1f + (0.1f * -1);
            }
            if (EnemyRace == 1 || EnemyRace == 3 || EnemyRace == 4) {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1;
            }
            if (EnemyRace == 2) {
                Enemy_Plus_15.SetActive(true);
                enemyMapLifeChange = 1f + (0.15f);
            }
            return;
        }
        // Follows the Molten Core pattern with smaller steps: race 0 at 0.95 and race 2 at 1.1.
        if (MapIndex == 2) {
            mapTitle.text = "Sahara Desert";
            if (PlayerRace == 0) {
                Player_Minus_5.SetActive(true);
                playerMapLifeChange = 1f + (0.05f * -1);
            }
            if (PlayerRace == 1 || PlayerRace == 3 || PlayerRace == 4) {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }
            if (PlayerRace == 2) {
                Player_Plus_10.SetActive(true);
                playerMapLifeChange = 1f + (0.1f);
            }
            if (EnemyRace == 0) {
                Enemy_Minus_5.SetActive(true);
                enemyMapLifeChange = 1f + (0.05f * -1);
            }
            if (EnemyRace == 1 || EnemyRace == 3 || EnemyRace == 4) {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1;
            }
            if (EnemyRace == 2) {
                Enemy_Plus_10.SetActive(true);
                enemyMapLifeChange = 1f + (0.1f);
            }
            return;
        }
        // Only race 2 is affected, downward to 0.95. Every other value, including out-of-range
        // ones, falls into the neutral else.
        if (MapIndex == 3) {
            mapTitle.text = "Blackheart's Pearl";
            if (PlayerRace == 2) {
                Player_Minus_5.SetActive(true);
                playerMapLifeChange = 1f + (0.05f * -1);
            } else {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }

            if (EnemyRace == 2) {
                Enemy_Minus_5.SetActive(true);
                enemyMapLifeChange = 1f + (0.05f * -1);
            } else {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1;
            }
            return;
        }
        // Only race 3 gains, reaching 1.15. All others are neutral.
        if (MapIndex == 4) {
            mapTitle.text = "Graveyard";
            if (PlayerRace == 3) {
                Player_Plus_15.SetActive(true);
                playerMapLifeChange = 1f + (0.15f);
            } else {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }

            if (EnemyRace == 3) {
                Enemy_Plus_15.SetActive(true);
                enemyMapLifeChange = 1f + (0.15f);
            } else {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1;
            }
            return;
        }
        // Runs opposite to Molten Core: race 0 rises to 1.1 and race 2 drops to 0.85.
        if (MapIndex == 5) {
            mapTitle.text = "Lost City of Atlantis";
            if (PlayerRace == 0) {
                Player_Plus_10.SetActive(true);
                playerMapLifeChange = 1f + (0.1f);
            }
            if (PlayerRace == 1 || PlayerRace == 3 || PlayerRace == 4) {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }
            if (PlayerRace == 2) {
                Player_Minus_15.SetActive(true);
                playerMapLifeChange = 1f + (0.15f * -1);
            }
            if (EnemyRace == 0) {
                Enemy_Plus_10.SetActive(true);
                enemyMapLifeChange = 1f + (0.1f);
            }
            if (EnemyRace == 1 || EnemyRace == 3 || EnemyRace == 4) {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1;
            }
            if (EnemyRace == 2) {
                Enemy_Minus_15.SetActive(true);
                enemyMapLifeChange = 1f + (0.15f * -1);
            }
            return;
        }
        // Only race 1 gains, reaching 1.1.
        if (MapIndex == 6) {
            mapTitle.text = "Canyons of Time";
            if (PlayerRace == 1) {
                Player_Plus_10.SetActive(true);
                playerMapLifeChange = 1f + (0.1f);
            } else {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }

            if (EnemyRace == 1) {
                Enemy_Plus_10.SetActive(true);
                enemyMapLifeChange = 1f + (0.10f);
            } else {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1;
            }
            return;
        }
        // Only race 4 gains, reaching 1.15.
        if (MapIndex == 7) {
            mapTitle.text = "Mechazone City";
            if (PlayerRace == 4) {
                Player_Plus_15.SetActive(true);
                playerMapLifeChange = 1f + (0.15f);
            } else {
                Player_Nuetral.SetActive(true);
                playerMapLifeChange = 1;
            }

            if (EnemyRace == 4) {
                Enemy_Plus_15.SetActive(true);
                enemyMapLifeChange = 1f + (0.15f);
            } else {
                Enemy_Nuetral.SetActive(true);
                enemyMapLifeChange = 1f;
            }
            return;
        }
        // Ignores both races and sets both sides neutral at 1.
        if (MapIndex == 8) {
            mapTitle.text = "Goldenvale Village";
            Player_Nuetral.SetActive(true);
            Enemy_Nuetral.SetActive(true);

            enemyMapLifeChange = 1f;
            playerMapLifeChange = 1f;
            return;
        }
    }

    /// <summary>
    /// Hides all fourteen indicators. Race portraits and the title are left alone, because Display
    /// sets those itself on every call.
    /// </summary>
    void SetToFalse() {
        Player_Plus_5.SetActive(false);
        Player_Plus_10.SetActive(false);
        Player_Plus_15.SetActive(false);
        Player_Minus_5.SetActive(false);
        Player_Minus_10.SetActive(false);
        Player_Minus_15.SetActive(false);
        Player_Nuetral.SetActive(false);

        Enemy_Plus_5.SetActive(false);
        Enemy_Plus_10.SetActive(false);
        Enemy_Plus_15.SetActive(false);
        Enemy_Minus_5.SetActive(false);
        Enemy_Minus_10.SetActive(false);
        Enemy_Minus_15.SetActive(false);
        Enemy_Nuetral.SetActive(false);
    }

}
