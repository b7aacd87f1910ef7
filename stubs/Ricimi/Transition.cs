// Stand-in for the Ricimi GUI kit's Transition: covers the screen with a colour, loads a scene, and uncovers it.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Transition : MonoBehaviour
{
    Image cover;
    Color color;

    public static void LoadLevel(string scene, float duration, Color color)
    {
        var go = new GameObject("Transition");
        ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        Transition transition = go.AddComponent<Transition>();
        transition.cover = go.AddComponent<Image>();
        transition.color = color;
        transition.StartCoroutine(transition.Run(scene, duration / 2f));
    }

    // If the scene loader destroys this object with the old scene, the new scene simply appears uncovered.
    IEnumerator Run(string scene, float half)
    {
        yield return Fade(0f, 1f, half);
        SceneManager.LoadScene(scene);
        yield return null;
        yield return Fade(1f, 0f, half);
        Destroy(gameObject);
    }

    IEnumerator Fade(float from, float to, float time)
    {
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(from, to, t / time));
            yield return null;
        }
        SetAlpha(to);
    }

    void SetAlpha(float k)
    {
        cover.color = new Color(color.r, color.g, color.b, color.a * k);
    }
}
