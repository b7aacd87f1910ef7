// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame and AsyncOperation.
// AsyncOperation can be subclassed: set the protected internal field `done` (or override `isDone`) when the operation ends.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        protected internal bool done;

        /// <summary>
        /// Virtual here, unlike Unity's isDone, which only the engine sets.
        /// </summary>
        public virtual bool isDone
        {
            get { return done; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { NextFrame, Seconds, EndOfFrame, OtherCoroutine, Operation }

        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;

        Wait wait;
        int yieldFrame;
        double wakeTime;
        int endOfFrame;
        Coroutine other;
        AsyncOperation operation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void WaitFor(object yielded, int frame, double now, bool inEndOfFramePass)
        {
            yieldFrame = frame;
            other = null;
            operation = null;
            if (yielded is WaitForSeconds seconds)
            {
                wait = Wait.Seconds;
                // Measured on Engine's simulated clock, which gains exactly 1/frameRate per Step,
                // not on Unity's scaled time: at 30 frames per second WaitForSeconds(0.1f) resumes
                // on the third Step after the yield.
                wakeTime = now + seconds.seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                wait = Wait.EndOfFrame;
                endOfFrame = inEndOfFramePass ? frame + 1 : frame;
            }
            else if (yielded is Coroutine co)
            {
                wait = Wait.OtherCoroutine;
                other = co;
            }
            else if (yielded is AsyncOperation op)
            {
                wait = Wait.Operation;
                operation = op;
            }
            else
            {
                wait = Wait.NextFrame;
            }
        }

        internal bool IsReady(int frame, double now)
        {
            if (wait == Wait.EndOfFrame || frame <= yieldFrame)
                return false;
            switch (wait)
            {
                case Wait.Seconds:
                    return now >= wakeTime;
                case Wait.OtherCoroutine:
                    return other.finished;
                case Wait.Operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        internal bool IsReadyAtEndOfFrame(int frame)
        {
            return wait == Wait.EndOfFrame && frame >= endOfFrame;
        }
    }
}
