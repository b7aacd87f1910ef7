// Stand-in for the Ricimi GUI kit's BackgroundMusic: fades the AudioSource on its object out and back in on the engine clock.
using System.Collections;
using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    const float FadeTime = 1f;

    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(FadeTo(0f));
    }

    public void FadeIn()
    {
        StopAllCoroutines();
        StartCoroutine(FadeTo(1f));
    }

    IEnumerator FadeTo(float target)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source == null) yield break;
        float start = source.volume;
        for (float t = 0f; t < FadeTime; t += Time.deltaTime)
        {
            source.volume = Mathf.Lerp(start, target, t / FadeTime);
            yield return null;
        }
        source.volume = target;
    }
}
