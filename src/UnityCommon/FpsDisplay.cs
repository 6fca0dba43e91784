/*
 * Shows the frame rate in a UI Text on the same object. A coroutine started in Start counts the
 * frames during each wait of updateFrequency seconds of scaled time, then divides that count by
 * the real seconds that passed.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

namespace UnityCommon
{
    [RequireComponent(typeof(Text))]
    public class FpsDisplay : MonoBehaviour
    {
        private Text text;

        [SerializeField]
        private float updateFrequency = 1f;

        private void Awake()
        {
            this.text = this.GetComponent<Text>();
        }

        private void Start()
        {
            this.StartCoroutine(this.UpdateCounter());
        }

        private IEnumerator UpdateCounter()
        {
            // The wait object is created once and reused on every loop.
            var waitForDelay = new WaitForSeconds(this.updateFrequency);

            while (true)
            {
                var lastFrameCount = Time.frameCount;
                var lastTime = Time.realtimeSinceStartup;

                yield return waitForDelay;

                var timeDelta = Time.realtimeSinceStartup - lastTime;
                var frameDelta = Time.frameCount - lastFrameCount;

                // The result is rounded to a whole number: 61 frames over 1.02 s gives 59.8, shown
                // as "60 FPS".
                this.text.text = string.Format("{0:0.} FPS", frameDelta / timeDelta);
            }
        }
    }

}
