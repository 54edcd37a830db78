namespace AppodealAds.Unity.Common
{
	/// <summary>
	/// Appodeal permission granted interface.
	/// </summary>
	public interface IPermissionGrantedListener
	{
		/// <summary>
		/// Called when response from user is got.
		/// </summary>
		void writeExternalStorageResponse (int result);
		/// <summary>
		/// Called when response from user is got.
		/// </summary>
		void accessCoarseLocationResponse (int result);
	}
}
