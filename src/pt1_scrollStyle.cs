/*
 * The style pager. Each settled page change rebuilds the song entries for the new style. In a
 * tournament it lists only the current entry's song, locks both pagers to page 0 and shows only
 * the last item. ResetSongs ends by calling pt1_scrollSong.OnChange, so the chosen song is loaded
 * after every rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class pt1_scrollStyle:pt1_scrollContentStickH
{
	public static pt1_scrollStyle instance;

	public GameObject prefabSong;
	public GameObject songsContent;
	public GameObject[] items;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	protected override void Start ()
	{
		base.Start ();
		ResetSongs ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

	public override void OnChange ()
	{
		ResetSongs ();
	}

	void ResetSongs ()
	{
		foreach (Transform tr in songsContent.transform) {
			Destroy (tr.gameObject);
		}
		List<pt1_SongInfo> songs=null;
			if (pt1_Game.instance.isTournir) {
			List<pt1_SongInfo> tsongs = pt1_SongsConfig.instance.GetSongsForStyle (pt1_SongsConfig.instance.tournirStyles [pt1_Game.instance.tournirSongIndex]);
			songs=new List<pt1_SongInfo>();
			songs.Add(tsongs [pt1_SongsConfig.instance.tournirSongs [pt1_Game.instance.tournirSongIndex]]);
			} else {
			songs = pt1_SongsConfig.instance.GetSongsForStyle ((pt1_SongStyle)(-pos));
			}
			int c = 0;
			foreach (pt1_SongInfo song in songs) {
				GameObject go = Instantiate (prefabSong);
				go.transform.SetParent (songsContent.transform, false);
				// Entries are 700 units apart, starting at 540, so the third entry sits at 1940.
				go.transform.localPosition = new Vector3 (c * 700 + 540, go.transform.localPosition.y, 0);
				TextMeshPro tm = go.GetComponent<TextMeshPro> ();
				tm.font = LocalizationManager.GetCurrentFont ();
				tm.text = LocalizationManager.GetText (song.name);
				// Asks for the text info so the text is laid out before Realign uses it.
				tm.GetTextInfo (tm.text);
				go.GetComponentInChildren<pt1_AlignByText> ().Realign ();
				c++;
			}
			if (pt1_Game.instance.isTournir) {
			pt1_scrollSong.instance.SetPos (0);
			for (c =0; c < items.Length - 1; c++) {
				items [c].SetActive (false);
				// Taking the items out of this transform lowers childCount, which leaves the style
				// pager with only one page.
				items [c].transform.SetParent (null, false);
			}
			items [items.Length - 1].SetActive (true);
			SetPos (0);
			} else {
			for (c =0; c < items.Length - 1; c++) {
				// Putting the items back under this transform brings back its pages.
				items [c].transform.SetParent (transform, false);
				items [c].SetActive (true);
			}
			items [items.Length - 1].SetActive (false);
			pt1_scrollSong.instance.SetPos (	
				PlayerPrefs.GetInt ("songPos" + pt1_scrollStyle.instance.pos));
			}
			pt1_scrollSong.instance.OnChange ();
	}
}
