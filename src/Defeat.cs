/*
 * Handles a lost match. Show freezes unit animations, turns off the unit, game and AI engines and
 * shows the defeat dialog. In ranked games it also applies the point change locally and uploads
 * the result. After a delay, EndGame shows the end-of-game stats, returns to the main menu and
 * destroys all units, spawners and coins. Show goes through the static instance set in Awake, so
 * it only works after this component has awoken.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class Defeat : MonoBehaviour {

public GameObject DefeatDialog;
public static Defeat instance;

// Use this for initialization
void Awake()
{
instance = this;
}

/// <summary>
/// Callback for the ranked upload; on an error it only logs the returned code.
/// </summary>
static void SentRankedData (bool err, string data, long code) {
if (err) Debug.Log (code);
}

/// <summary>
/// t is the delay in seconds before EndGame runs.
/// </summary>
internal static void Show (float t = 3.25f) {
instance.PauseAllUnits();
instance.ShowDialog(t);
// Send ranked result to server.
if (InitiateGame.ranked) {
RankedDialog.instance.Display (MainMenu.instance.GetRankPointsLost());

RankedGameResult result = new RankedGameResult();
// The stored digest must be valid Base64, otherwise Convert.FromBase64String throws and the rest
// of the ranked handling is skipped.
result.attackerDigest = System.Convert.FromBase64String (PlayerPrefs.GetString("PlayerDigest"));
result.attackerEmail = PlayerPrefs.GetString("PlayerEmail");
result.defenderEmail = MainMenu.instance.ChosenOpponent.email;
result.pointDelta = PlayerPrefs.GetInt("RankedPointsDelta");
result.attackerRaceIndex = PlayerPrefs.GetInt("AttackerRaceIndex");
result.defenderRaceIndex = PlayerPrefs.GetInt("DefenderRaceIndex");

// Apply rank immediately.
int rankPoints = PlayerPrefs.GetInt("RankPoints");
rankPoints += result.pointDelta;
// Points are clamped at zero, so 10 points with a delta of -25 are saved as 0, not -15.
if (rankPoints < 0) rankPoints = 0;
PlayerPrefs.SetInt ("RankPoints", rankPoints);
instance.StartCoroutine (UserCom.SendRankedResult (result, SentRankedData));
// The stored opponent is cleared as soon as the upload coroutine starts, not when it finishes.
PlayerPrefs.SetString ("RankedOpponent", "");
}
}

void ShowDialog (float t) {
DefeatDialog.SetActive(true);
// Invoke looks the method up by name, so EndGame must keep this exact name.
Invoke("EndGame", t);
}

public void EndGame () {
	
EndgameStats.instance.Show(false);
	
MainMenu.instance.gameObject.SetActive(true);
DefeatDialog.SetActive(false);

// Null entries are skipped because those units may already be destroyed.
for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++) {
	if (UnitEngine.instance.PlayerUnits[i] == null) continue;
Destroy (UnitEngine.instance.PlayerUnits[i].gameObject);
}
	
for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++) {
	if (UnitEngine.instance.EnemyUnits[i] == null) continue;
Destroy (UnitEngine.instance.EnemyUnits[i].gameObject);
}

// The lists are emptied after the destroy loops so the next match starts with no stale references.
UnitEngine.instance.PlayerUnits.Clear();
UnitEngine.instance.EnemyUnits.Clear();

SpawnCreature [] spawners = FindObjectsOfType<SpawnCreature>();
for (int i = 0; i < spawners.Length; i++) {
Destroy (spawners[i].gameObject);
}
	
CoinSingle [] coins = FindObjectsOfType<CoinSingle>();
for (int i = 0; i < coins.Length; i++) {
Destroy (coins[i].gameObject);
}
	
CoinPile [] piles = FindObjectsOfType<CoinPile>();
for (int i = 0; i < piles.Length; i++) {
Destroy (piles[i].gameObject);
}
InitiateGame.instance.HideAll();
}


void PauseAllUnits () {
for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++) {
	if (UnitEngine.instance.PlayerUnits[i] == null) continue;
	// Units without an animation or animation state are skipped; the rest are slowed to a time
	// scale of 0.001 rather than fully stopped.
	if (UnitEngine.instance.PlayerUnits[i].animation == null) continue;
	if (UnitEngine.instance.PlayerUnits[i].animation.AnimationState == null) continue;
UnitEngine.instance.PlayerUnits[i].animation.AnimationState.TimeScale = 0.001f;
}
for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++) {
	if (UnitEngine.instance.EnemyUnits[i] == null) continue;
	if (UnitEngine.instance.EnemyUnits[i].animation == null) continue;
	if (UnitEngine.instance.EnemyUnits[i].animation.AnimationState == null) continue;
UnitEngine.instance.EnemyUnits[i].animation.AnimationState.TimeScale = 0.001f;
}
UnitEngine.instance.StopEverything();
// Deactivating these engine objects stops their per-frame updates while the dialog is showing.
UnitEngine.instance.gameObject.SetActive(false);
GameEngine.instance.gameObject.SetActive(false);
ComputerPlayer.instance.gameObject.SetActive(false);
}

}
