// Stand-in for Unity's audio classes (AudioListener, AudioSource, AudioClip): they keep their settings and play nothing.
namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public float volume = 1f;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
