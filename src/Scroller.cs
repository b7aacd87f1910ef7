/*
 * Scrolls each layer's main texture sideways, with the offset growing linearly with game time;
 * scrollSpeed needs one entry per layer.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

public MeshRenderer [] layers;
public float [] scrollSpeed;
void Start () {

}

// Update is called once per frame
void Update () {
for (int i = 0; i < layers.Length; i++) {
float offset = Time.time * scrollSpeed[i];
layers[i].material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
}
}

}
