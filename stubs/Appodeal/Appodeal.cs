// Stand-in for the Appodeal ad SDK: no ad network. Interstitials and banners only print what would
// be shown or hidden; a native ad request loads a blank ad at once.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int BANNER = 2;
		public const int NATIVE = 4;

		public static void initialize (int adTypes)
		{
			Debug.Log ("ads: started");
		}

		public static void show (int adType, int position = 0)
		{
			Debug.Log (adType == BANNER ? "ads: banner shown at " + (position == 0 ? "bottom" : "top") : "ads: interstitial shown");
		}

		public static void hide (int adType)
		{
			Debug.Log ("ads: banner hidden");
		}
	}
}

public static class AppodealNative
{
	static INativeAdListener listener;

	public static void setCallbacks (INativeAdListener l)
	{
		listener = l;
	}

	public static void load ()
	{
		listener.onNativeLoaded ();
	}

	public static void show ()
	{
		Debug.Log ("ads: native ad shown");
		listener.onNativeShown ();
	}

	public static void hide ()
	{
		Debug.Log ("ads: native ad hidden");
	}
}
