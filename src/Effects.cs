using UnityEngine;

public class Effects : MonoBehaviour {

/// <summary>
/// Set in Awake; with several instances, the last to wake wins.
/// </summary>
public static Effects instance;
public GameObject HealingPulse;

// Use this for initialization
void Awake () {
instance = this;
}

}
