/*
 * While enabled, resizes both base rects to the inspector width and height and hides the chosen
 * heart pairs. On disable, it restores the 500 by 350 size and shows all six hearts.
 */
using UnityEngine;

public class SetLaneSize : MonoBehaviour {
    const float normalHeight = 350;
    const float normalWidth = 500;
    public RectTransform playerBase;
    public RectTransform enemyBase;
    public GameObject PlayerHeart1;
    public GameObject PlayerHeart2;
    public GameObject PlayerHeart3;
    public GameObject EnemyHeart1;
    public GameObject EnemyHeart2;
    public GameObject EnemyHeart3;
    public float width;
    public float height;
    public bool HideHeart1;
    public bool HideHeart2;
    public bool HideHeart3;

    void OnEnable() {
        playerBase.sizeDelta = new Vector2(width, height);
        enemyBase.sizeDelta = new Vector2(width, height);
        // Each flag hides the player and enemy heart of the same number together; a false flag
        // leaves that pair as it is.
        if (HideHeart1) {
            PlayerHeart1.SetActive(false);
            EnemyHeart1.SetActive(false);
        }
        if (HideHeart2) {
            PlayerHeart2.SetActive(false);
            EnemyHeart2.SetActive(false);
        }
        if (HideHeart3) {
            PlayerHeart3.SetActive(false);
            EnemyHeart3.SetActive(false);
        }
    }

    /// <summary>
    /// Restores every heart unconditionally, so a heart switched off elsewhere is shown again too.
    /// </summary>
    void OnDisable() {
        playerBase.sizeDelta = new Vector2(normalWidth, normalHeight);
        enemyBase.sizeDelta = new Vector2(normalWidth, normalHeight);
        PlayerHeart1.SetActive(true);
        EnemyHeart1.SetActive(true);
        PlayerHeart2.SetActive(true);
        EnemyHeart2.SetActive(true);
        PlayerHeart3.SetActive(true);
        EnemyHeart3.SetActive(true);
    }
}
