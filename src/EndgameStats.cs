/*
 * Fills and shows the end-of-match stats panel. It uses static counters on GameEngine and the
 * player name saved in PlayerPrefs. Show highlights the winning side and turns on only the race
 * icon whose list index matches each side's race index. It also chooses the opponent's display
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EndgameStats : MonoBehaviour {

public static EndgameStats instance;

public List<GameObject> playerRace;
public List<GameObject> enemyRace;
public Text playerDamage;
public Text playerHealing;
public Text playerKills;
public Text playerSummons;
public Text enemyDamage;
public Text enemyHealing;
public Text enemyKills;
public Text enemySummons;
public Text playerName;
public Text enemyName;

public GameObject playerWinHighlight;
public GameObject enemyWinHighlight;

void Awake() {
instance = this;
}

public void Show (bool playerWin) {
playerWinHighlight.SetActive(playerWin);
enemyWinHighlight.SetActive(!playerWin);
gameObject.SetActive(true);
for (int i = 0; i < playerRace.Count; i++) {
// If the race index is -1 or past the end of the list, no race icon is turned on.
playerRace[i].gameObject.SetActive(GameEngine.playerRaceIndex == i);
}

for (int i = 0; i < enemyRace.Count; i++) {
enemyRace[i].gameObject.SetActive(ComputerPlayer.raceIndex == i);
}


// Names.
playerName.text = PlayerPrefs.GetString("PlayerName");

// A chosen opponent takes priority over the arena and difficulty labels; a Difficulty outside 0–3
// leaves the previous text unchanged.
if (MainMenu.instance.ChosenOpponent != null) {
enemyName.text = MainMenu.instance.ChosenOpponent.PlayerName;
} else if (GameEngine.playerRaceIndex == -1) {
enemyName.text = "Arena Opponent";
} else if (InitiateGame.Difficulty == 0) {
enemyName.text = "AI - Recruit";
} else if (InitiateGame.Difficulty == 1) {
enemyName.text = "AI - Normal";
} else if (InitiateGame.Difficulty == 2) {
enemyName.text = "AI - Veteran";
} else if (InitiateGame.Difficulty == 3) {
enemyName.text = "AI - Elite";
}


// The "n0" format adds group separators and no decimals in the current culture, for example
// 12345.6 shows as "12,346" in English.
playerDamage.text = string.Format("{0:n0}",GameEngine.player_DamageDealt);
playerHealing.text = string.Format("{0:n0}",GameEngine.player_HealingDone);
playerKills.text = string.Format("{0:n0}",GameEngine.player_CreaturesKilled);
playerSummons.text = string.Format("{0:n0}",GameEngine.player_CreaturesSummoned);
enemyDamage.text = string.Format("{0:n0}",GameEngine.enemy_DamageDealt);
enemyHealing.text = string.Format("{0:n0}",GameEngine.enemy_HealingDone);
enemyKills.text = string.Format("{0:n0}",GameEngine.enemy_CreaturesKilled);
enemySummons.text = string.Format("{0:n0}",GameEngine.enemy_CreaturesSummoned);
}

}
