// Stand-in for Unity's Animator and AnimationCurve: the Animator takes triggers; the curve interpolates linearly between keys.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        // Keys are expected in time order; before the first key and after the last the value is held.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1];
                Keyframe b = keys[i];
                if (time <= b.time)
                {
                    float span = b.time - a.time;
                    return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
