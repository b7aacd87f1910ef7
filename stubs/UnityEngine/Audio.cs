// Stand-in for Unity's audio classes (AudioListener, AudioSource): they keep their settings and play nothing.
namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public float volume = 1f;
    }
}
