// Stand-in for AdMob and AdColonyAds (the project's ad-network wrappers): no ad service here, each ad is a log line and one second.
using System.Collections;
using UnityEngine;

/// <summary>
/// Interstitial ads of AdMob.
/// </summary>
public class AdMob
{
	public void CreateInterstitialAd()
	{
	}

	public void ShowAdInstantly()
	{
		Debug.Log("ad: AdMob interstitial shows");
	}

	/// <summary>
	/// Ends when the ad closes, one second of frames after it showed.
	/// </summary>
	public IEnumerator WaitForClose()
	{
		return OneSecond();
	}

	/// <summary>
	/// Stepped once a frame: goes on until a second of frame time has passed.
	/// </summary>
	internal static IEnumerator OneSecond()
	{
		for (float tTime = 0; tTime < 1f; tTime += Time.deltaTime)
			yield return null;
	}
}

/// <summary>
/// Video ads of AdColony.
/// </summary>
public class AdColonyAds
{
	public void ShowAd()
	{
		Debug.Log("ad: AdColony video shows");
	}

	/// <summary>
	/// Ends when the ad closes, one second of frames after it showed.
	/// </summary>
	public IEnumerator WaitForAdClose()
	{
		return AdMob.OneSecond();
	}
}
