/*
 * Runs callbacks later or repeatedly by starting coroutines on this persistent singleton, so
 * callers without their own MonoBehaviour can delay by seconds or frames, or repeat on an
 * interval.
 */
using System;
using System.Collections;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CCoroutineController : MonoSingletonPersistent<CCoroutineController>
    {
        public void Delay(Action pAction, float pTime)
        {
            StartCoroutine(DelayCoroutine(pAction, pTime));
        }

        public void DelayFrame(Action pAction)
        {
            StartCoroutine(DelayFrameCoroutine(pAction, 1));
        }

        public void DelayFrames(Action pAction, int pFrameCount)
        {
            StartCoroutine(DelayFrameCoroutine(pAction, pFrameCount));
        }

        public void Repeat(Action pAction, float pIntervalSeconds, int pIterationsCount = -1)
        {
            StartCoroutine(RepeatCoroutine(pAction, pIntervalSeconds, pIterationsCount));
        }

        #region CoroutiteMethods

        private IEnumerator DelayCoroutine(Action pAction, float pTime)
        {
            yield return new WaitForSeconds(pTime);

            pAction();
        }

        /// <summary>
        /// Yields one frame per count; with a count of 0 or less the loop is skipped and the action
        /// runs inside the StartCoroutine call, before the caller continues.
        /// </summary>
        private IEnumerator DelayFrameCoroutine(Action pAction, int pFrameCount)
        {
            while (pFrameCount-- > 0)
            {
                yield return null;
            }
            pAction();
        }

        private IEnumerator RepeatCoroutine(Action pAction, float pIntervalSeconds, int pIterationsCount)
        {
            // One WaitForSeconds is built and reused for every interval.
            var wait = new WaitForSeconds(pIntervalSeconds);
            
            // A count of -1 repeats until the coroutine stops; otherwise the action runs
            // pIterationsCount times, the first at once and each next one after an interval, and 0
            // runs nothing.
            while (pIterationsCount == -1 || pIterationsCount-- > 0)
            {
                pAction();
                yield return wait;
            }
        }

        #endregion
    }
}
