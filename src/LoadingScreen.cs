/*
 * Waits 0.01 seconds, then loads the scene at build index 1 asynchronously, yielding one frame at
 * a time until the load is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {

	void Start () {
		StartCoroutine (Load ());
	}

	IEnumerator Load() {
		yield return new WaitForSeconds (0.01f);
		AsyncOperation sync = SceneManager.LoadSceneAsync (1);
		while (!sync.isDone) {
			yield return null;
		}
	}
}
