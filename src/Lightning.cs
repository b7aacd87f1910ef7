/*
 * Flickers a UI Image like lightning. While enabled, Flash runs every 0.2 seconds and may show one
 * of four sprites at a random alpha, and Update lowers the alpha by 0.03 each frame so each flash
 * fades.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lightning : MonoBehaviour {

	public Image sprite;
	public Sprite lightning01;
	public Sprite lightning02;
	public Sprite lightning03;
	public Sprite lightning04;

	void OnEnable() {
		InvokeRepeating ("Flash", 0.2f, 0.2f);
	}

	void OnDisable() {
		CancelInvoke ();
	}

	void Update () {
		if (sprite == null) {
			return;
		}
		sprite.color = new Color (1f, 1f, 1f, sprite.color.a-0.03f);
	}

	void Flash() {
		if (sprite == null) {
			return;
		}
		// Each block hits with 10% odds. After a hit, a 25% roll lets the later blocks run too, so
		// a later sprite can overwrite an earlier one in the same call.
		if (Random.value < 0.1f) {
			sprite.sprite = lightning01;
			sprite.color = new Color (1f, 1f, 1f, Random.Range (0.55f, 1.25f));
			if (Random.value > 0.25f) {
				return;
			}
		}
		if (Random.value < 0.1f) {
			sprite.sprite = lightning02;
			sprite.color = new Color (1f, 1f, 1f, Random.Range (0.55f, 1.25f));
			if (Random.value > 0.25f) {
				return;
			}
		}
		if (Random.value < 0.1f) {
			sprite.sprite = lightning03;
			sprite.color = new Color (1f, 1f, 1f, Random.Range (0.55f, 1.25f));
			if (Random.value > 0.25f) {
				return;
			}
		}
		if (Random.value < 0.1f) {
			sprite.sprite = lightning04;
			sprite.color = new Color (1f, 1f, 1f, Random.Range (0.55f, 1.25f));
			if (Random.value > 0.25f) {
				return;
			}
		}
	}
}
