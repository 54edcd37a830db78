/// <summary>
/// Callbacks raised when a native ad loads, fails to load, is shown or is clicked.
/// </summary>
public interface INativeAdListener
{
	void onNativeLoaded ();
	
	void onNativeFailedToLoad ();
	
	void onNativeShown ();
	
	void onNativeClicked ();
}
