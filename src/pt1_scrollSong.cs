/*
 * The song pager. It restores the page saved for the current style and saves a new page each time
 * it changes. OnChange asks the game to load the song that is now selected.
 */
using UnityEngine;

public class pt1_scrollSong:pt1_scrollContentStickH
{
	public static pt1_scrollSong instance;
	void Awake ()
	{
		instance = this;
	}

	protected override void Start ()
	{
		base.Start ();
		SetPos (PlayerPrefs.GetInt ("songPos" + pt1_scrollStyle.instance.pos));
	}

	protected override void Update ()
	{
		base.Update ();
	}

	public override void OnChange ()
	{
		if (pt1_Game.instance.isTournir) {
			// In a tournament, the song for the current tournament entry is used, whatever page is
			// showing.
			pt1_Game.instance.OnChangeSound (pt1_SongsConfig.instance.tournirStyles [pt1_Game.instance.tournirSongIndex], 
				pt1_SongsConfig.instance.tournirSongs [pt1_Game.instance.tournirSongIndex]);
		} else {
			// The style page is turned into a style value. For example, style pos -2 gives
			// (pt1_SongStyle)2, which is jazz, and song page -1 gives song 1.
			pt1_Game.instance.OnChangeSound ((pt1_SongStyle)(-pt1_scrollStyle.instance.pos), -pos);
		}
		PlayerPrefs.SetInt ("songPos" + pt1_scrollStyle.instance.pos, pos);
	}
}
