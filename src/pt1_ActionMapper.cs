/*
 * Receives the messages the scene's buttons send and moves between menus and the round through
 * each class's static instance. Each handler that acts plays the menu click first, then changes
 * state on pt1_Game.instance (mode, tournament index, continues) and hides or shows menus. Every
 * instance read here must already have been set by its own Awake before a button is pressed.
 */
using UnityEngine;

/// <summary>
/// Where the scene's buttons land when a button does more than call one public method.
/// </summary>
public class pt1_ActionMapper : MonoBehaviour
{
	public static pt1_ActionMapper instance;

	void Awake ()
	{
		instance = this;
	}

	void PlayClick ()
	{
		AudioSource.PlayClipAtPoint (pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
	}

	void StartMode (pt1_GameMode mode)
	{
		PlayClick ();
		pt1_Game.instance.mode = mode;
		pt1_MainMenu.instance.Hide ();
		pt1_Game.instance.Show ();
	}

	public void ClassicClick ()
	{
		StartMode (pt1_GameMode.classic);
	}

	public void ArcadeClick ()
	{
		StartMode (pt1_GameMode.arcade);
	}

	public void ZenClick ()
	{
		StartMode (pt1_GameMode.zen);
	}

	public void RelayClick ()
	{
		StartMode (pt1_GameMode.relay);
	}

	public void TournirClick ()
	{
		PlayClick ();
		pt1_Game.instance.isTournir = true;
		// Starting at -1 means the first TournirPlayClick moves to index 0.
		pt1_Game.instance.tournirSongIndex = -1;
		pt1_MainMenu.instance.Hide ();
		pt1_TourMenu.instance.Show ();
	}

	/// <summary>
	/// Play, Next or Again: the next preset round, or the first one anew after the last.
	/// </summary>
	public void TournirPlayClick ()
	{
		PlayClick ();
		// With three tournament songs, index 2 equals Length - 1, so the tournament resets and
		// starts again at 0; from -1 or 0 it just counts up.
		if (pt1_Game.instance.tournirSongIndex == pt1_SongsConfig.instance.tournirSongs.Length - 1) {
			pt1_TourMenu.instance.ResetTournir ();
			pt1_Game.instance.tournirSongIndex = 0;
		} else {
			pt1_Game.instance.tournirSongIndex++;
		}
		pt1_TourMenu.instance.Hide ();
		pt1_Game.instance.Show ();
	}

	void HideResults ()
	{
		pt1_RestartMenu.instance.Hide ();
		pt1_RestartMenu2.instance.Hide ();
	}

	public void ContinueClick ()
	{
		// With no continues left, it returns before the click sound, so the press is silent and
		// changes nothing.
		if (pt1_Game.instance.continums <= 0) {
			return;
		}
		PlayClick ();
		pt1_Game.instance.continums--;
		HideResults ();
		pt1_Game.instance.Show (false);
	}

	public void RestartClick ()
	{
		PlayClick ();
		HideResults ();
		pt1_Game.instance.Show ();
	}

	public void MenuClick ()
	{
		PlayClick ();
		HideResults ();
		pt1_TourMenu.instance.Hide ();
		pt1_Game.instance.Hide ();
		pt1_MainMenu.instance.Show ();
	}

	public void ScoresClick ()
	{
		PlayClick ();
		pt1_ScoresMenu.instance.Show (pt1_Game.instance.mode);
		pt1_ScoresMenu.instance.LocateSong (pt1_Game.instance.songStyle, pt1_Game.instance.songNum);
	}

	public void OptionsClick ()
	{
		PlayClick ();
		pt1_SmallSettingsMenu.instance.Show (pt1_Game.instance.mode);
	}

	public void OptionClick (int index)
	{
		PlayClick ();
		pt1_SmallSettingsMenu.instance.SetSelectorPos (pt1_Game.instance.mode, index);
		// While the scores menu is open, a new option only refreshes its table; otherwise it
		// starts a round with that option.
		if (pt1_ScoresMenu.instance.gameObject.activeSelf) {
			pt1_ScoresMenu.instance.ResetTable ();
		} else {
			pt1_Game.instance.Show ();
		}
	}

	public void InfoClick ()
	{
		PlayClick ();
		// The key is the mode's enum name plus "_info", so classic gives "classic_info".
		pt1_InfoMenu.instance.Show (pt1_Game.instance.mode, pt1_Game.instance.mode + "_info");
	}
}
