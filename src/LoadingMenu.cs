using UnityEngine;

/// <summary>
/// Panel shown while the game signs in to the leaderboard service again.
/// </summary>
public class LoadingMenu : MonoBehaviour
{
	public static LoadingMenu instance;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		gameObject.SetActive (false);
	}

	public void ShowConnection ()
	{
		gameObject.SetActive (true);
		LocalizationManager.TranslateAllObjects ();
		Social.localUser.Authenticate ((bool success) => {
			AppodealManager.instance.gameCenterLogin = success;
			gameObject.SetActive (false);
		});
	}
}
