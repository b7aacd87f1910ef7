/*
 * Collecting a single coin spawns floating text at its position and adds 5 to the player's gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinSingle : MonoBehaviour
{
    public GameObject floatingText;

    public void CollectCoin()
    {
        GameObject text = Instantiate(floatingText, transform.parent);
        text.transform.position = transform.position;
        GameEngine.playerGold += 5;
    }
}
