using UnityEngine;

/// <summary>
/// Both Unity message methods are empty, so this component does nothing at runtime.
/// </summary>
public class PEDestoryTimed : MonoBehaviour {

void Start () {

}

// Update is called once per frame
void Update () {

}

}
