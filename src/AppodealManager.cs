using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// Ads and leaderboard sign-in. lastShowCount counts result screens since the last interstitial.
/// </summary>
public class AppodealManager : MonoBehaviour, INativeAdListener
{
	public static AppodealManager instance;

	public bool gameCenterLogin;
	public int lastShowCount;
	bool nativeLoaded;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		Appodeal.initialize (Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.NATIVE);
		AppodealNative.setCallbacks (this);
		AppodealNative.load ();

		Social.localUser.Authenticate ((bool success) => {
			gameCenterLogin = success;
		});
	}

	public bool isLoadedNative ()
	{
		return nativeLoaded;
	}

	/// <summary>
	/// An interstitial every fifth result screen: four are counted, the fifth shows it.
	/// </summary>
	public void ShowAds ()
	{
		if (lastShowCount >= 4) {
			Appodeal.show (Appodeal.INTERSTITIAL);
			lastShowCount = 0;
		} else {
			lastShowCount++;
		}
	}

	public void ShowTurnirAds ()
	{
		Appodeal.show (Appodeal.INTERSTITIAL);
	}

	public void ShowNative (float delay)
	{
		Invoke ("ShowNativeNow", delay);
	}

	void ShowNativeNow ()
	{
		AppodealNative.show ();
	}

	public void ShowBanner (int position)
	{
		Appodeal.show (Appodeal.BANNER, position);
	}

	public void HideBanner ()
	{
		Appodeal.hide (Appodeal.BANNER);
	}

	public void onNativeLoaded ()
	{
		nativeLoaded = true;
	}

	public void onNativeFailedToLoad ()
	{
		nativeLoaded = false;
	}

	public void onNativeShown ()
	{
	}

	public void onNativeClicked ()
	{
	}
}
