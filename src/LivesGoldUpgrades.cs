/*
 * Sells permanent lives and gold upgrades for gold. UpgradeLives and UpgradeGold open a dialog and
 * store the price. The matching Complete method charges that stored price, raises the level in
 * PlayerPrefs, then refreshes both price and display. Lives are shown as a base of 30 plus the
 * purchased levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesGoldUpgrades : MonoBehaviour {

	public GameObject upgradeLivesDialog;
	public GameObject upgradeGoldDialog;
	public Text upgradeLivesDialogCost;
	public Text upgradeGoldDialogCost;
	public Text extraLives;
	public Text extraGold;

	private int LivesCost;
	private int GoldCost;

	void OnEnable() {
		Display ();
	}

	private void Display() {
		extraLives.text = (30 + PlayerPrefs.GetInt ("ExtraLives")).ToString();
		extraGold.text = "+" + PlayerPrefs.GetInt ("ExtraGold").ToString()+"%";
	}

	public void UpgradeLives() {
		upgradeLivesDialog.SetActive (true);
		// The power is truncated to int before it is multiplied. Level 0 or 1 costs 250, level 2
		// costs 500 (2.25 becomes 2), and level 3 costs 750.
		LivesCost = 250 * (int)Mathf.Pow (1.5f, (float)PlayerPrefs.GetInt ("ExtraLives"));
		upgradeLivesDialogCost.text = string.Format("{0:n0}", LivesCost);
	}

	public void CompleteLivesUpgrade() {
		if (LivesCost > Currency.gold) {
			return;
		}
		Currency.instance.ChangeGold(-LivesCost);
		int extraLives = PlayerPrefs.GetInt ("ExtraLives");
		PlayerPrefs.SetInt ("ExtraLives", (extraLives + 1));
		UpgradeLives ();
		Display ();
	}

	public void UpgradeGold() {
		upgradeGoldDialog.SetActive (true);
		GoldCost = 250 * (int)Mathf.Pow (1.5f, (float)PlayerPrefs.GetInt ("ExtraGold"));
		upgradeGoldDialogCost.text = string.Format("{0:n0}", GoldCost);
	}

	public void CompleteGoldUpgrade() {
		if (GoldCost > Currency.gold) {
			return;
		}
		Currency.instance.ChangeGold(-GoldCost);
		int extraGold = PlayerPrefs.GetInt ("ExtraGold");
		PlayerPrefs.SetInt ("ExtraGold", extraGold + 1);
		UpgradeGold ();
		Display ();
	}
}
