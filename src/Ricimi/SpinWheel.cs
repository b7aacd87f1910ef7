using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ricimi
{
    public class SpinWheel : MonoBehaviour
    {
        public AnimationCurve AnimationCurve;
        private bool m_spinning;

        // Starts a spinning coroutine if we aren't already spinning.
        public void Spin()
        {
            if (!m_spinning)
            {
                StartCoroutine(DoSpin());
            }
        }

        // Starts the spinning actions inside a coroutine.
        private IEnumerator DoSpin()
        {
            // The flag is set before any yield so that repeated Spin calls during the animation
            // are ignored.
            m_spinning = true;

            // The active time in seconds of the spinning animation.
            float timer = 0.0f;
            float startAngle = transform.eulerAngles.z;
            float time = 3.0f;
            // How much should (at most) the wheel be rotated on the z axis before it
            // stops?
            float maxAngle = 270.0f;

            // Progress follows Time.deltaTime, so the spin lasts three seconds at any frame rate,
            // though the final step may overshoot.
            while (timer < time)
            {
                // Calculate the angle the wheel should be at.
                // The easing function applied to the angle value gradually slows down the angular
                // speed of the wheel, so it seems like it's actually slowing down.
                float angle = AnimationCurve.Evaluate(timer / time) * maxAngle;
                // Set the new transformation for the wheel.
                transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
                timer += Time.deltaTime;
                // Pause the coroutine, resuming from it at the next tick.
                yield return new WaitForEndOfFrame();
            }

            // The loop exits before sampling the curve at 1, so this snaps the wheel to the exact
            // final angle.
            transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
            m_spinning = false;
        }
    }
}
