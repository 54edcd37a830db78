/*
 * Shows the tournament table, with one row per entry. Entries come from the parallel arrays
 * tournirStyles, tournirModes and tournirSongs in pt1_SongsConfig. Each tournirSongs value indexes
 * that style's song list. Scores are kept in PlayerPrefs under the song name plus
 * "_tournir_score", where -1 means not yet played. Start builds the rows, clears the scores and
 * hides the menu. Show slides the menu in, highlights and scrolls to the current entry, and
 * refreshes the table. Hide slides it out and deactivates it. ResetTable and Show find row c by
 * child index, so rowContent must hold exactly those rows in config order.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
public class pt1_TourMenu : MonoBehaviour
{
	public static pt1_TourMenu instance;
	Vector3 startPos;
	public pt1_ScoresRow rowPrefab;
	public Transform rowContent;
	public TextMeshPro tmAgain;
	public TextMeshPro tmResultScore;
	public  int resultScore;
	int resultBest;
	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		startPos = transform.localPosition;
		// Removes any rows already under rowContent before the real rows are built.
		foreach (Transform tr in rowContent) {
			Destroy (tr.gameObject);
		}
		for (int c = 0; c < pt1_SongsConfig.instance.tournirStyles.Length; c++) {
			pt1_SongStyle style = pt1_SongsConfig.instance.tournirStyles [c];
			List<pt1_SongInfo> songs = pt1_SongsConfig.instance.GetSongsForStyle (style);
			pt1_SongInfo song = songs [pt1_SongsConfig.instance.tournirSongs [c]];
			pt1_ScoresRow row = Instantiate (rowPrefab);

			row.transform.SetParent (rowContent, false);
			row.btnStart.OnDownUIItem += rowDown;
			row.btnStart.gameObject.SetActive (false);
			row.songNum = c;
			row.style = style;
			row.ShowStyle (style);
		}
		ResetTournir ();
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void ResetTable ()
	{
		for (int c = 0; c < pt1_SongsConfig.instance.tournirStyles.Length; c++) {
			pt1_SongStyle style = pt1_SongsConfig.instance.tournirStyles [c];
			pt1_GameMode mode = pt1_SongsConfig.instance.tournirModes [c];
			List<pt1_SongInfo> songs = pt1_SongsConfig.instance.GetSongsForStyle (style);
			pt1_SongInfo song = songs [pt1_SongsConfig.instance.tournirSongs [c]];

			pt1_ScoresRow row = rowContent.GetChild (c).GetComponent<pt1_ScoresRow> ();
			row.tmSongName.font = LocalizationManager.GetCurrentFont ();
			row.tmSongName.text = LocalizationManager.GetText (song.name);
			string key = song.name + "_tournir_score";
			// A missing key returns -1, which is shown as "-" just like a cleared score.
			int scr = PlayerPrefs.GetInt (key, -1);

			row.tmSongScore.font = LocalizationManager.GetCurrentFont ();
			if (scr != -1) {
				row.tmSongScore.text = LocalizationManager.GetText ("Score:") + " " + scr;
			} else {
				row.tmSongScore.text = LocalizationManager.GetText ("Score:") + " -";
			}
			row.ShowModeIcon (mode);
			row.tmSongScore.transform.localScale = Vector3.one;
		}
		// The button label follows the entry index: the last index gives "Again", -1 gives "Play"
		// and loads the stored best score, and any other index gives "Next". For example, with
		// five entries, index 4 gives "Again".
		if (pt1_Game.instance.tournirSongIndex == pt1_SongsConfig.instance.tournirSongs.Length - 1) {
			tmAgain.text = LocalizationManager.GetText ("Again");
			LoadingMenu.instance.ShowConnection ();
		} else if (pt1_Game.instance.tournirSongIndex == -1) {
			tmAgain.text = LocalizationManager.GetText ("Play");
			resultBest = PlayerPrefs.GetInt ("tournir_best", 0);
		} else {
			tmAgain.text = LocalizationManager.GetText ("Next");
		}
		tmResultScore.font = LocalizationManager.GetCurrentFont ();
		// The <#ffffffff> tags turn the two numbers white in TextMeshPro.
		tmResultScore.text = LocalizationManager.GetText ("Score:") + " <#ffffffff>" + resultScore + "</color>  " + 
		LocalizationManager.GetText ("Best:") + " <#ffffffff>" + resultBest;
	}

	public void ResetTournir ()
	{
		// KillAll stops every running tween, including the score pulse started in Show.
		DOTween.KillAll ();
		tk2dUIScrollableArea scroll = rowContent.GetComponentInParent<tk2dUIScrollableArea> ();
		DOTween.To (() => scroll.Value, x => scroll.Value = x, 0, 0.2f).OnComplete (
			() => {});
		resultScore = 0;
		for (int c = 0; c < pt1_SongsConfig.instance.tournirStyles.Length; c++) {
			pt1_SongStyle style = pt1_SongsConfig.instance.tournirStyles [c];
			pt1_GameMode mode = pt1_SongsConfig.instance.tournirModes [c];
			List<pt1_SongInfo> songs = pt1_SongsConfig.instance.GetSongsForStyle (style);
			pt1_SongInfo song = songs [pt1_SongsConfig.instance.tournirSongs [c]];
			string key = song.name + "_tournir_score";
			// Every entry's score is set back to -1, so the table shows "-" for all songs.
			PlayerPrefs.SetInt (key, -1);
		}
	}

	void rowDown (tk2dUIItem item)
	{
	}

	public void Hide ()
	{
		DOTween.KillAll ();
		// The menu snaps to x 0 and then slides one screen width to the right.
		transform.localPosition = new Vector3 (0, startPos.y, startPos.z);
		DOTween.To (() => transform.localPosition, x => transform.localPosition = x, new Vector3 (1920f * Camera.main.aspect, startPos.y, startPos.z), 0.2f).OnComplete (
			() => {gameObject.SetActive(false);});
	}

	public void Show ()
	{
		transform.localPosition = startPos;
		gameObject.SetActive (true);
		if (pt1_Game.instance.tournirSongIndex >= 0) {
			pt1_ScoresRow row = rowContent.GetChild (pt1_Game.instance.tournirSongIndex).GetComponent<pt1_ScoresRow> ();
			row.tmSongScore.transform.localScale = Vector3.one;
			// This pulse loops forever between scale 1 and 1.2 until the tweens are killed.
			row.tmSongScore.transform.DOScale (1.2f, 0.3f).SetLoops (-1, LoopType.Yoyo);
			tk2dUIScrollableArea scroll = rowContent.GetComponentInParent<tk2dUIScrollableArea> ();
			float pos = row.transform.localPosition.y;
			// Turns the row height into a scroll value. For example, row y -500 with content
			// length 1920 gives -(-500 + 250) / 1000 = 0.25.
			float val = -(pos + 250) / (scroll.ContentLength - 920f);
			DOTween.To (() => scroll.Value, x => scroll.Value = x, val, 0.2f).OnComplete (
			() => {});
		}
		LocalizationManager.TranslateAllObjects ();
		ResetTable ();
		// The menu starts one screen width to the left and slides to x 0. When the slide ends, the
		// game object is hidden.
		transform.localPosition = new Vector3 (-1920f * Camera.main.aspect, startPos.y, startPos.z);
		DOTween.To (() => transform.localPosition, x => transform.localPosition = x, new Vector3 (0, startPos.y, startPos.z), 0.2f).OnComplete (
			() => {pt1_Game.instance.gameObject.SetActive(false);});
		AppodealManager.instance.ShowBanner (0);
	}
}
