// Stand-in for the Spine runtime (Spine, Spine.Unity): records the animation set on track 0 and its speed; draws nothing.
namespace Spine
{
    public class TrackEntry
    {
    }

    public class AnimationState
    {
        internal readonly Spine.Unity.SkeletonAnimation owner;

        public float TimeScale { get; set; } = 1f;

        internal AnimationState(Spine.Unity.SkeletonAnimation owner)
        {
            this.owner = owner;
        }

        public void ClearTracks()
        {
            owner.AnimationName = null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (trackIndex == 0) owner.AnimationName = animationName;
            return new TrackEntry();
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        Spine.AnimationState state;

        public string AnimationName { get; set; }

        // A clone copies this field from its original, so it makes its own state on first use.
        public Spine.AnimationState AnimationState
        {
            get
            {
                if (state == null || state.owner != this) state = new Spine.AnimationState(this);
                return state;
            }
        }
    }
}
