// Stand-in for Unity's Time: reads the simulated clock kept by Engine.
namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.now; }
        }

        public static float deltaTime
        {
            get { return 1f / Engine.frameRate; }
        }

        public static int frameCount
        {
            get { return Engine.frame; }
        }
    }
}
