/*
 * Holds one scores-table row: its name and score labels, the start button, and the style and song
 * number that identify it.
 */
using UnityEngine;
using TMPro;

public class pt1_ScoresRow : MonoBehaviour
{
	public TextMeshPro tmSongName;
	public TextMeshPro tmSongScore;
	public tk2dUIItem btnStart;
	public pt1_SongStyle style;
	public int songNum;
	public GameObject[] modeIcons;
	public GameObject[] styleBacks;
	public GameObject noteIcon;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Only the icon whose index equals the mode's integer value stays active; a value beyond the
	/// array turns all off.
	/// </summary>
	public void ShowModeIcon(pt1_GameMode mode)
	{
		for(int i = 0; i < modeIcons.Length; i++)
		{
			modeIcons[i].SetActive(i == (int)mode);
		}
	}

	public void ShowStyle(pt1_SongStyle style)
	{
		for(int i = 0; i < styleBacks.Length; i++)
		{
			styleBacks[i].SetActive(i == (int)style);
		}
	}

	public void ShowNoteIcon()
	{
		noteIcon.SetActive(true);
	}
}
