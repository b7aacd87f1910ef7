// Stand-in for the Ricimi GUI kit's Popup and PlayPopup: a popup grows to full size when opened and is destroyed when closed.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup : MonoBehaviour
{
    const float OpenTime = 0.25f;

    public virtual void Open()
    {
        gameObject.SetActive(true);
        StartCoroutine(Grow());
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    IEnumerator Grow()
    {
        Vector3 start = transform.localScale;
        for (float t = 0f; t < OpenTime; t += Time.deltaTime)
        {
            transform.localScale = start + (Vector3.one - start) * (t / OpenTime);
            yield return null;
        }
        transform.localScale = Vector3.one;
    }
}

public class PlayPopup : Popup
{
    public List<GameObject> stars = new List<GameObject>();

    public void SetAchievedStars(int n)
    {
        for (int i = 0; i < stars.Count; i++) stars[i].SetActive(i < n);
    }
}
