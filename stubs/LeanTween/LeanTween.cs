// Stand-in for LeanTween and LTDescr (LeanTween tweening add-on): plain, headless, advanced once a frame by the engine.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts tweens of an object's local position, rotation, scale, UI alpha or a value, and advances them every frame.
/// </summary>
public class LeanTween : MonoBehaviour
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	/// <summary>
	/// Advances every running tween by this frame's time, writes its value and ends it (then onComplete) at its time.
	/// A tween of a destroyed object just ends.
	/// </summary>
	internal static void Step()
	{
		foreach (LTDescr tTween in tweens.ToArray())
		{
			if (!tweens.Contains(tTween) || tTween.paused)
				continue;
			if (tTween.gameObject == null)
			{
				tweens.Remove(tTween);
				continue;
			}
			tTween.passed += tTween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			float tRatio = tTween.time > 0 ? tTween.passed / tTween.time : 1;
			tTween.set(Vector3.Lerp(tTween.from, tTween.to, tRatio));
			if (tRatio >= 1)
			{
				tweens.Remove(tTween);
				if (tTween.onComplete != null)
					tTween.onComplete();
			}
		}
	}

	private static LTDescr Add(GameObject pObject, Vector3 pFrom, Vector3 pTo, float pTime, Action<Vector3> pSet)
	{
		LTDescr tTween = new LTDescr { gameObject = pObject, from = pFrom, to = pTo, time = pTime, set = pSet };
		tweens.Add(tTween);
		return tTween;
	}

	public static LTDescr moveLocal(GameObject pObject, Vector3 pTo, float pTime)
	{
		Transform tTransform = pObject.transform;
		return Add(pObject, tTransform.localPosition, pTo, pTime, v => tTransform.localPosition = v);
	}

	public static LTDescr moveLocalX(GameObject pObject, float pTo, float pTime)
	{
		Transform tTransform = pObject.transform;
		return Add(pObject, tTransform.localPosition, new Vector3(pTo, 0, 0), pTime, v => { Vector3 p = tTransform.localPosition; p.x = v.x; tTransform.localPosition = p; });
	}

	public static LTDescr moveLocalY(GameObject pObject, float pTo, float pTime)
	{
		Transform tTransform = pObject.transform;
		return Add(pObject, tTransform.localPosition, new Vector3(0, pTo, 0), pTime, v => { Vector3 p = tTransform.localPosition; p.y = v.y; tTransform.localPosition = p; });
	}

	public static LTDescr moveLocalZ(GameObject pObject, float pTo, float pTime)
	{
		Transform tTransform = pObject.transform;
		return Add(pObject, tTransform.localPosition, new Vector3(0, 0, pTo), pTime, v => { Vector3 p = tTransform.localPosition; p.z = v.z; tTransform.localPosition = p; });
	}

	/// <summary>
	/// Turns the local euler angles linearly to pTo (degrees).
	/// </summary>
	public static LTDescr rotateLocal(GameObject pObject, Vector3 pTo, float pTime)
	{
		Transform tTransform = pObject.transform;
		return Add(pObject, tTransform.localEulerAngles, pTo, pTime, v => tTransform.localRotation = Quaternion.Euler(v.x, v.y, v.z));
	}

	public static LTDescr scale(GameObject pObject, Vector3 pTo, float pTime)
	{
		Transform tTransform = pObject.transform;
		return Add(pObject, tTransform.localScale, pTo, pTime, v => tTransform.localScale = v);
	}

	/// <summary>
	/// Fades the alpha of the UI Graphic on that object.
	/// </summary>
	public static LTDescr alpha(RectTransform pRectTransform, float pTo, float pTime)
	{
		UnityEngine.UI.Graphic tGraphic = pRectTransform.GetComponent<UnityEngine.UI.Graphic>();
		return Add(pRectTransform.gameObject, new Vector3(tGraphic.color.a, 0, 0), new Vector3(pTo, 0, 0), pTime, v => { Color c = tGraphic.color; c.a = v.x; tGraphic.color = c; });
	}

	/// <summary>
	/// Calls pCallOnUpdate every frame with the value going from pFrom to pTo.
	/// </summary>
	public static LTDescr value(GameObject pObject, Action<float> pCallOnUpdate, float pFrom, float pTo, float pTime)
	{
		return Add(pObject, new Vector3(pFrom, 0, 0), new Vector3(pTo, 0, 0), pTime, v => pCallOnUpdate(v.x));
	}

	public static void pause(GameObject pObject)
	{
		foreach (LTDescr tTween in tweens)
			if (tTween.gameObject == pObject)
				tTween.paused = true;
	}

	public static void resume(GameObject pObject)
	{
		foreach (LTDescr tTween in tweens)
			if (tTween.gameObject == pObject)
				tTween.paused = false;
	}

	/// <summary>
	/// Ends every tween of that object where it stands; with pCallOnComplete their onComplete runs.
	/// </summary>
	public static void cancel(GameObject pObject, bool pCallOnComplete)
	{
		foreach (LTDescr tTween in tweens.FindAll(t => t.gameObject == pObject))
		{
			tweens.Remove(tTween);
			if (pCallOnComplete && tTween.onComplete != null)
				tTween.onComplete();
		}
	}
}

/// <summary>
/// One running tween; the setters chain.
/// </summary>
public class LTDescr
{
	internal GameObject gameObject;
	internal Vector3 from, to;
	internal float time, passed;
	internal bool ignoreTimeScale, paused;
	internal Action<Vector3> set;
	internal Action onComplete;

	public LTDescr setOnComplete(Action pOnComplete)
	{
		onComplete = pOnComplete;
		return this;
	}

	/// <summary>
	/// With true the tween advances by unscaled time.
	/// </summary>
	public LTDescr setIgnoreTimeScale(bool pUseUnScaledTime)
	{
		ignoreTimeScale = pUseUnScaledTime;
		return this;
	}

	/// <summary>
	/// Ends the tween where it stands, without onComplete.
	/// </summary>
	public LTDescr cancel()
	{
		LeanTween.tweens.Remove(this);
		return this;
	}

	/// <summary>
	/// Nothing left to set up: the tween took its start value when it was made.
	/// </summary>
	public void init()
	{
	}
}
