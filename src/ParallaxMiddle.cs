/*
 * Component whose Start and Update methods are empty.
 */
using UnityEngine;

public class ParallaxMiddle : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
