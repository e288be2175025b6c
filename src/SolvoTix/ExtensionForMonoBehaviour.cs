/*
 * MonoBehaviour extensions for delayed and repeated calls in two forms: Timer runs a coroutine on
 * the caller and returns its enumerator for StopTimer, while PoolTimer takes a CPoolTimer from
 * CPoolController's "timer.timer" pool. The X wrappers pass a delegate's method name to Unity's
 * string-based Invoke API.
 */
using UnityEngine;
using System.Collections;
using System;

namespace SolvoTix {
    public static class ExtensionForMonoBehaviour {
		private const string C_TIMER_POOL_ID = "timer.timer";

        public static IEnumerator Timer(this MonoBehaviour pMono, Action pDelegate, float pDelay, bool pUseTimeScale = true) {
			// Returning the started enumerator matters because StopCoroutine needs that same
			// instance to stop it.
			IEnumerator lRet = ExtensionForMonoBehaviour.Invoker(pDelegate, pDelay, 1, 0, pUseTimeScale, false);
            pMono.StartCoroutine(lRet);
            return lRet;
        }

        public static IEnumerator Timer(this MonoBehaviour pMono, Action pDelegate, float pDelay, int pCount, float pPause, bool pUseTimeScale = true) {
			IEnumerator lRet = ExtensionForMonoBehaviour.Invoker(pDelegate, pDelay, pCount, pPause, pUseTimeScale, false);
            pMono.StartCoroutine(lRet);
            return lRet;
        }

        public static IEnumerator Timer(this MonoBehaviour pMono, Action pDelegate, float pDelay, float pPause, bool pUseTimeScale = true) {
			// A count of 0 with the infinite flag keeps the coroutine calling every pause until it
			// is stopped.
			IEnumerator lRet = ExtensionForMonoBehaviour.Invoker(pDelegate, pDelay, 0, pPause, pUseTimeScale, true);
			pMono.StartCoroutine(lRet);
			return lRet;
        }

		public static void StopTimer(this MonoBehaviour pMono, IEnumerator pTimer) {
			pMono.StopCoroutine(pTimer);
		}

		public static CPoolTimer PoolTimer(this MonoBehaviour pMono, Action pDelegate, float pDelay, bool pUseTimeScale = true) {
			return ExtensionForMonoBehaviour.GetTimer()[pDelegate, pDelay, pUseTimeScale];
		}

		public static CPoolTimer PoolTimer(this MonoBehaviour pMono, Action pDelegate, float pDelay, int pCount, float pPause, bool pUseTimeScale = true) {
			return ExtensionForMonoBehaviour.GetTimer()[pDelegate, pDelay, pCount, pPause, pUseTimeScale];
		}

		public static CPoolTimer PoolTimer(this MonoBehaviour pMono, Action pDelegate, float pDelay, float pPause, bool pUseTimeScale = true) {
			return ExtensionForMonoBehaviour.GetTimer()[pDelegate, pDelay, pPause, pUseTimeScale];
		}

		private static CPoolTimer GetTimer() {
			GameObject lGO = MonoSingletonPersistent<CPoolController>.Instance.GetObjectByPoolId(ExtensionForMonoBehaviour.C_TIMER_POOL_ID);
			// If the pool yields no object this returns null, and the indexer access in PoolTimer
			// then throws a NullReferenceException.
			if (lGO) {
				return lGO.GetComponent<CPoolTimer>();
			}
			return null;
		}

        // Invoke()
        public static void InvokeX(this MonoBehaviour pChild, Action pAction, float pTime) {
            // Unity looks the method up by name on pChild, so pAction must be a method of that
            // behaviour.
            pChild.Invoke(pAction.Method.Name, pTime);
        }

        // InvokeRepeating();
        public static void InvokeRepeatingX(this MonoBehaviour pChild, Action pAction, float pTime, float pRepeatRate) {
            pChild.InvokeRepeating(pAction.Method.Name, pTime, pRepeatRate);
        }

        // CancelInvoke
        public static void CancelInvokeX(this MonoBehaviour pChild) {
            // Cancels every pending invoke on this behaviour, not just one method.
            pChild.CancelInvoke();
        }

        // IsInvoking();
        public static bool IsInvokingX(this MonoBehaviour pChild, Action pAction) {
            return pChild.IsInvoking(pAction.Method.Name);
        }

		public static T GetOrAddComponent<T>(this Component child) where T : Component {
			T result = child.GetComponent<T>();
			if (result == null) {
				result = child.gameObject.AddComponent<T>();
			}

			return result;
		}

		private static float GetDeltaTime(bool pUseTimeScale) {
			return pUseTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
		}

		private static IEnumerator Invoker(Action pAction, float pDelay, int pCount, float pPause, bool pUseTimeScale, bool pInfinite) {
			float lCurrentTimerValue = 0;

			// A delay of 0 skips this loop, so the first call happens synchronously inside
			// StartCoroutine.
			for (; lCurrentTimerValue < pDelay;) {
				lCurrentTimerValue += ExtensionForMonoBehaviour.GetDeltaTime(pUseTimeScale);
				yield return null;
			}

			pAction.Invoke();
			pCount--;
			lCurrentTimerValue = 0;

			for (; pCount > 0 || pInfinite;) {
				// Unlike CPoolTimer, the timer resets to 0 after each call, dropping overshoot,
				// and the call comes on the frame after the pause is reached. With count 3 the
				// action runs once after the delay and twice more.
				if (lCurrentTimerValue < pPause) {
					lCurrentTimerValue += ExtensionForMonoBehaviour.GetDeltaTime(pUseTimeScale);
				} else {
					pCount--;
					lCurrentTimerValue = 0;
					pAction.Invoke();
				}
				yield return null;
			}

		}
    
	}
}
