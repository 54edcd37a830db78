/*
 * Shows a scores table with one row per song for a chosen mode. Start destroys any rows under
 * rowContent, creates a row per song by walking pt1_SongStyle values in enum order and songs in
 * list order, then hides the menu; ResetTable later fills rows by child index, so both walks must
 * give the same order and count. Show picks the mode and slides in from the left, LocateSong
 * scrolls to and pulses one row, and tapping a row hides this menu and both restart menus and
 * moves the style and song scrollers to that song.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class pt1_ScoresMenu : MonoBehaviour
{
	public static pt1_ScoresMenu instance;

	public TextMeshPro tmTopLabel;
	public pt1_ScoresRow rowPrefab;
	public Transform rowContent;
	/// <summary>
	/// Mode whose records the table shows; set by Show and read by ResetTable and rowDown.
	/// </summary>
	pt1_GameMode curMode;
	string curLabel;
	Vector3 startPos;
	public GameObject[] selectorMenu;
	public GameObject selector;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		startPos = transform.localPosition;
		foreach(Transform child in rowContent)
		{
			// Destroy takes effect at the end of the frame, so the old children are still counted
			// until then.
			Destroy(child.gameObject);
		}

		foreach(pt1_SongStyle style in System.Enum.GetValues(typeof(pt1_SongStyle)))
		{
			System.Collections.Generic.List<pt1_SongInfo> songs = pt1_SongsConfig.instance.GetSongsForStyle(style);
			int num = 0;
			foreach(pt1_SongInfo song in songs)
			{
				pt1_ScoresRow r = Instantiate(rowPrefab);
				r.transform.SetParent(rowContent, false);
				r.btnStart.OnDownUIItem += rowDown;
				// songNum restarts at 0 for each style, so style and songNum together identify a
				// row.
				r.songNum = num;
				r.style = style;

				r.ShowStyle(style);
				r.ShowNoteIcon();
				num++;
			}
		}
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ResetTable()
	{
		int curOption = pt1_SongsConfig.instance.GetSelectedOption(curMode);
		tmTopLabel.font = LocalizationManager.GetCurrentFont();
		// Options 0, 1 and 2 map to Easy, Normal and Hard; any other value gives an empty
		// difficulty name.
		tmTopLabel.text = curLabel + " (" + LocalizationManager.GetText(curOption == 0 ? "Easy" : curOption == 1 ? "Normal" : curOption == 2 ? "Hard" : string.Empty) + ")";

		int row = 0;
		foreach(pt1_SongStyle style in System.Enum.GetValues(typeof(pt1_SongStyle)))
		{
			System.Collections.Generic.List<pt1_SongInfo> songs = pt1_SongsConfig.instance.GetSongsForStyle(style);

			foreach(pt1_SongInfo song in songs)
			{
				pt1_ScoresRow ro =  rowContent.GetChild(row).GetComponent<pt1_ScoresRow>();

				ro.tmSongName.font = LocalizationManager.GetCurrentFont();
				ro.tmSongName.text = LocalizationManager.GetText(song.name);
				ro.tmSongName.transform.localScale = Vector3.one;

				// The enum prints its member name, so classic on option 1 reads songName +
				// "_1_classic_best", the key pt1_RestartMenu writes.
				string key = song.name + "_" + pt1_SongsConfig.instance.GetSelectedOption(curMode) + "_" + curMode + "_best";
				float bestF = PlayerPrefs.GetFloat(key, -1.0f);
				int bestI = PlayerPrefs.GetInt(key, -1);
				ro.tmSongScore.font = LocalizationManager.GetCurrentFont();
				// Both reads default to -1: a float above -0.5 is shown with the mode's format
				// string, otherwise an int other than -1, otherwise a dash.
				if(bestF > -0.5f)
				{
					ro.tmSongScore.text = LocalizationManager.GetText("Best:") + " " + bestF.ToString(pt1_SongsConfig.instance.GetModeFormatStr(curMode)) + " " + pt1_SongsConfig.instance.GetModeMetrics(curMode);
				}else if(bestI != -1)
				{
					ro.tmSongScore.text = LocalizationManager.GetText("Best:") + " " + bestI + " " + pt1_SongsConfig.instance.GetModeMetrics(curMode);
				}else{
					ro.tmSongScore.text = LocalizationManager.GetText("Best:") + " " + "-";
				}
				row++;
			}
		}

		foreach(GameObject go in selectorMenu)
		{
			go.SetActive(false);
		}
		selectorMenu[(int)curMode].SetActive(true);

		SetSelectorPos(curMode, pt1_SongsConfig.instance.GetSelectedOption(curMode));
	}

	public void Show(pt1_GameMode mode)
	{
		curMode = mode;
		curLabel = LocalizationManager.GetText(pt1_SongsConfig.instance.GetScoresByMode(mode));

		ResetTable();
		
		gameObject.SetActive(true);
		LocalizationManager.TranslateAllObjects();
		// Slides in from 1920 times the camera aspect to the left, in 0.2 s.
		transform.localPosition = new Vector3(-1920.0f * Camera.main.aspect, startPos.y, startPos.z);
		DOTween.To(()=>transform.localPosition, x=>transform.localPosition = x, new Vector3(0.0f, startPos.y, startPos.z), 0.2f).OnComplete(()=>{

		});
	}

	public void LocateSong(pt1_SongStyle style, int num)
	{
		foreach(Transform child in rowContent)
		{
			pt1_ScoresRow r = child.GetComponent<pt1_ScoresRow>();
			if(r.style == style && r.songNum == num)
			{
				Transform tr = child;
				float posY = tr.localPosition.y;
				tk2dUIScrollableArea scroll = rowContent.GetComponentInParent<tk2dUIScrollableArea>();
				// The first tween's setter discards its values, so it only waits 0.2 s before the
				// callback runs.
				DOTween.To(()=>rowContent.localPosition.y, x=>{}, -tr.localPosition.y, 0.2f).OnComplete(()=>{
					DOTween.CompleteAll();
					if(tr != null)
					{
						posY = tr.localPosition.y;
					}else{
						foreach(Transform child2 in rowContent)
						{
							r = child2.GetComponent<pt1_ScoresRow>();
							if(r.style == style && r.songNum == num)
							{
								break;								
							}
						}
					}
					r.tmSongName.transform.localScale = Vector3.one;
					r.tmSongName.transform.DOScale(1.2f, 0.3f).SetLoops(-1, LoopType.Yoyo);
					// Row y becomes the scroll area's Value: a row at y -750 with content length
					// 1920 gives -(-750 + 250) / 1000 = 0.5.
					float pos = -(posY + 250) / (scroll.ContentLength - 920); 
					DOTween.To(()=>scroll.Value, x=>scroll.Value = x, pos, 0.2f).OnComplete(()=>{
					
					});
				});
				
				return;
			}
		}
	}

	public void SetSelectorPos(pt1_GameMode mode, int index)
	{
		Vector3 pos = selector.transform.localPosition;
		// Option 0 puts the selector at x -110, 1 at 0 and 2 at 110.
		pos.x = (index - 1) * 110;
		selector.transform.localPosition = pos;
	}

	void rowDown(tk2dUIItem item)
	{
		Hide();

		pt1_ScoresRow row = item.GetComponentInParent<pt1_ScoresRow>();
		if(curMode == pt1_GameMode.classic)
		{
			pt1_ActionMapper.instance.ClassicClick();
		}else if(curMode == pt1_GameMode.arcade){
			pt1_ActionMapper.instance.ArcadeClick();
		}else if(curMode == pt1_GameMode.relay){
			pt1_ActionMapper.instance.RelayClick();
		}else if(curMode == pt1_GameMode.zen){
			pt1_ActionMapper.instance.ZenClick();
		}
		
		pt1_RestartMenu.instance.Hide();
		pt1_RestartMenu2.instance.Hide();
		// The scrollers take negated positions: style 2 and song 3 become -2 and -3.
		pt1_scrollStyle.instance.SetPos(-(int)row.style);
		pt1_scrollStyle.instance.OnChange();
		pt1_scrollSong.instance.SetPos(-row.songNum);
		pt1_scrollSong.instance.OnChange();
	}

	public void Hide()
	{
		transform.localPosition = new Vector3(0.0f, startPos.y, startPos.z);
		// KillAll stops every tween, including a row pulse started by LocateSong, before the slide
		// out to the left that deactivates the menu.
		DOTween.KillAll();
		DOTween.To(()=>transform.localPosition, x=>transform.localPosition = x, new Vector3(-1920.0f * Camera.main.aspect, startPos.y, startPos.z), 0.2f).OnComplete(()=>{
			gameObject.SetActive(false);
		});
	}
}
