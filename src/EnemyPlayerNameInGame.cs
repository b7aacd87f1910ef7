/*
 * Sets the enemy name label each time it is enabled. Arena matches, where the player race index is
 * -1, are checked first, then a chosen opponent's name, then the AI difficulty label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyPlayerNameInGame : MonoBehaviour {

public Text enemyNameLabel;

void OnEnable () {
if (GameEngine.playerRaceIndex == -1) {
enemyNameLabel.text = "Arena Opponent";
return;
}

if (MainMenu.instance.ChosenOpponent != null) {
enemyNameLabel.text = MainMenu.instance.ChosenOpponent.PlayerName;
} else if (InitiateGame.Difficulty == 0) {
enemyNameLabel.text = "AI - Recruit";
} else if (InitiateGame.Difficulty == 1) {
enemyNameLabel.text = "AI - Normal";
} else if (InitiateGame.Difficulty == 2) {
enemyNameLabel.text = "AI - Veteran";
} else if (InitiateGame.Difficulty == 3) {
enemyNameLabel.text = "AI - Elite";
}
}

}
