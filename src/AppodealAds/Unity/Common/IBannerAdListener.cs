/*
 * Callbacks raised when a banner ad loads, fails to load, is shown or is clicked.
 */
namespace AppodealAds.Unity.Common
{
	public interface IBannerAdListener
	{
		void onBannerLoaded (bool isPrecache);
		
		void onBannerFailedToLoad ();
		
		void onBannerShown ();
		
		void onBannerClicked ();
	}
}
