/*
 * Shows the end-of-round panel and records results. Show first requests an ad; in a tournament it
 * converts the round into points, stores them per song, adds them to pt1_TourMenu.resultScore,
 * keeps the highest total under "tournir_best", reports a new high to the Social leaderboard when
 * logged in, and opens the tour menu instead of this panel. Otherwise it fills the labels for the
 * current pt1_GameMode, updates that song's best record in PlayerPrefs and slides the panel in,
 * turning off pt1_Game's object once the slide ends. Hide closes the panel and its ads.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using System;

public class pt1_RestartMenu : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake so Show and Hide can be reached from other classes, as pt1_ScoresMenu
	/// does.
	/// </summary>
	public static pt1_RestartMenu instance;

	public TextMeshPro textScore, textBest, textSongName, textRestart, textRestartDisabled;
	public GameObject buttonRestart, buttonRestartDisabled;
	public GameObject[] iconStyle;

	/// <summary>
	/// Set only on the non-tournament path of Show and cleared by Hide.
	/// </summary>
	public bool isShown;
	/// <summary>
	/// Local position taken in Start; the slide-in keeps its y and z.
	/// </summary>
	Vector3 startPos;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Show ()
	{
		if(!pt1_Game.instance.isTournir)
		{
			isShown = true;
			AppodealManager.instance.ShowAds();
		}else{
			AppodealManager.instance.ShowTurnirAds();
		}

		if(pt1_Game.instance.isTournir)
		{
			int score = 0;

			// Arcade and zen score one point per tile reached.
			if(pt1_Game.instance.mode == pt1_GameMode.arcade || pt1_Game.instance.mode == pt1_GameMode.zen)
			{
				score = pt1_Game.instance.idActiveTile;
			}else if(pt1_Game.instance.mode == pt1_GameMode.classic)
			{	
				// Classic: a finished run earns the square of the seconds under 53 divided by 6,
				// and every run adds a quarter of the tiles (integer division). Example:
				// levelBeginTime 41 and idActiveTile 50 give 12*12/6 = 24 plus 12, so 36.
				if(pt1_Game.instance.idActiveTile >= pt1_Game.instance.classicModeTilesCount)
				{
					float timeSaved = 53.0f - pt1_Game.instance.levelBeginTime;
					if(timeSaved > 0.0f)
					{
						score = Mathf.RoundToInt(timeSaved * timeSaved / 6);
					}
				}
				score += pt1_Game.instance.idActiveTile / 4;

			}else if(pt1_Game.instance.mode == pt1_GameMode.relay)
			{
				// Relay: speed above 4 earns six times the squared excess, plus tiles/4; speed 6
				// with 40 tiles gives 2*2*6 = 24 plus 10, so 34.
				float relayForTour = pt1_Game.instance.speed - 4.0f;
				if(relayForTour > 0)
				{
					score = Mathf.RoundToInt(relayForTour * relayForTour * 6);
				}
				score += pt1_Game.instance.idActiveTile / 4;
			}
		
			// Saved per song, replacing that song's earlier tournament score.
			PlayerPrefs.SetInt(pt1_Game.instance.songName + "_tournir_score", score);
			
			pt1_TourMenu.instance.resultScore += score;

			// The stored best is compared with the accumulated tour total, not with this round
			// alone.
			int best = PlayerPrefs.GetInt("tournir_best", 0);
			if(pt1_TourMenu.instance.resultScore > best)
			{
				best = pt1_TourMenu.instance.resultScore;

				PlayerPrefs.SetInt("tournir_best", best);
				PlayerPrefs.Save();

				// The result callback only logs success or failure.
				if(AppodealManager.instance.gameCenterLogin)
				{
					string tournamentLeaderboard = "PianoTilesTournament";
					Action<bool> onReported = (bool success) =>
					{
						if(success)
						{
							Debug.Log("Reported score successfully");
						}
						else
						{
							Debug.Log("Failed to report score");
						}
					};
					Social.ReportScore(best, tournamentLeaderboard, onReported);
				}
			}	
		
			// The tournament path ends here without showing or animating this panel.
			pt1_TourMenu.instance.Show();
			return;
		}

		transform.position = Vector3.zero;
		gameObject.SetActive(true);

		foreach(GameObject go in iconStyle)
		{
			go.SetActive(false);
		}
		// Needs one iconStyle entry per pt1_GameMode value, in enum order, since the mode's
		// integer value is the index.
		iconStyle[(int)pt1_Game.instance.mode].SetActive(true);

		LocalizationManager.TranslateAllObjects();
		textScore.font = LocalizationManager.GetCurrentFont();
		textScore.text = pt1_Game.instance.textScore.text;

		textBest.font = LocalizationManager.GetCurrentFont();
		// Opens a rich-text colour tag; each mode branch below appends its best value after it.
		textBest.text = LocalizationManager.GetText("Best:") + " <#d1ae0a>";

		textSongName.font = LocalizationManager.GetCurrentFont();
		textSongName.text = LocalizationManager.GetText(pt1_Game.instance.songName);
		textSongName.GetTextInfo(textSongName.text);
		textSongName.GetComponentInChildren<pt1_AlignByText>().Realign();


		textRestart.font = LocalizationManager.GetCurrentFont();
		textRestart.text = LocalizationManager.GetText("Continue") + "(" + pt1_Game.instance.continums + ")";

		textRestartDisabled.font = LocalizationManager.GetCurrentFont();
		textRestartDisabled.text = LocalizationManager.GetText("Continue") + "(" + pt1_Game.instance.continums + ")";

		// With no continums left only the disabled Continue button is shown.
		if(pt1_Game.instance.continums == 0)
		{
			buttonRestartDisabled.SetActive(true);
			buttonRestart.SetActive(false);
		}else{
			buttonRestartDisabled.SetActive(false);
			buttonRestart.SetActive(true);
		}

		if(pt1_Game.instance.mode == pt1_GameMode.classic)
		{
			// A stored best below 0.1, including the 0 returned for a missing key, counts as no
			// record; a finished run replaces it when faster, and both Continue buttons are
			// hidden.
			float levelTime = pt1_Game.instance.levelBeginTime;
			float classicBest = PlayerPrefs.GetFloat(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_classic_best");

			if(pt1_Game.instance.idActiveTile >= pt1_Game.instance.classicModeTilesCount)
			{
				if(levelTime < classicBest || classicBest < 0.1f)
				{
					classicBest = levelTime;
					PlayerPrefs.SetFloat(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_classic_best", classicBest);
				}

				buttonRestartDisabled.SetActive(false);
				buttonRestart.SetActive(false);
			}	

			textBest.text += classicBest < 0.1f ? "-" : classicBest.ToString("F1") + " " + pt1_SongsConfig.instance.GetModeMetrics(pt1_Game.instance.mode);
			textScore.text = levelTime.ToString("F1") + " " + LocalizationManager.GetText("sec");
			// An unfinished run instead shows tiles reached out of the total and one of three
			// phrases; Range(0,3) yields 0, 1 or 2.
			if(pt1_Game.instance.idActiveTile < pt1_Game.instance.classicModeTilesCount)
			{
				int rndPhraseId = UnityEngine.Random.Range(0,3);
				textScore.text = string.Empty + pt1_Game.instance.idActiveTile + " " + LocalizationManager.GetText("of") + " " + pt1_Game.instance.classicModeTilesCount + ". " + (LocalizationManager.GetText(rndPhraseId == 0 ? "Try Again." : rndPhraseId == 1 ? "Keep Practice." : "Almost."));
			}

		}else if(pt1_Game.instance.mode == pt1_GameMode.relay)
		{
			float relay = pt1_Game.instance.speed;
			float relayBest = PlayerPrefs.GetFloat(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_relay_best");

			// Relay keeps the highest speed and prints it with three decimals.
			if(relay > relayBest)
			{
				relayBest = relay;
				PlayerPrefs.SetFloat(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_relay_best", relayBest);
			}

			textBest.text += relayBest.ToString("F3") + " " + pt1_SongsConfig.instance.GetModeMetrics(pt1_Game.instance.mode);

		}else if(pt1_Game.instance.mode == pt1_GameMode.zen)
		{
			int zen = pt1_Game.instance.idActiveTile;
			int zenBest = PlayerPrefs.GetInt(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_zen_best");

			if(zen > zenBest)
			{
				zenBest = zen;
				PlayerPrefs.SetInt(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_zen_best", zenBest);
			}

			// When zen time has run out, neither Continue button is shown.
			if(pt1_Game.instance.zenTime <= 0.0f)
			{
				buttonRestartDisabled.SetActive(false);
				buttonRestart.SetActive(false);
			}

			textScore.text = string.Empty + zen + " " + LocalizationManager.GetText("tiles");
			textBest.text += (zenBest == 0 ? "-" : zenBest + " " + pt1_SongsConfig.instance.GetModeMetrics(pt1_Game.instance.mode));			

		}else if(pt1_Game.instance.mode == pt1_GameMode.arcade)
		{
			int score = pt1_Game.instance.idActiveTile;
			int arcade = PlayerPrefs.GetInt(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_arcade_best");

			if(score > arcade)
			{
				arcade = score;
				PlayerPrefs.SetInt(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_arcade_best", arcade);
			}

			textScore.text = string.Empty + score + " " + LocalizationManager.GetText("tiles");
			textBest.text += (arcade == 0 ? "-" : arcade + " " + pt1_SongsConfig.instance.GetModeMetrics(pt1_Game.instance.mode));
		}

		// Starts off-screen to the right by 1920 times the camera aspect, waits 1 s, then slides
		// to x 0 in 0.2 s; only then is pt1_Game's object deactivated.
		transform.localPosition = new Vector3(1920.0f * Camera.main.aspect, startPos.y, startPos.z);
		DOTween.To(()=>transform.localPosition, x=>transform.localPosition = x, new Vector3(0.0f, startPos.y, startPos.z), 0.2f).SetDelay(1.0f).OnComplete(()=>{
			pt1_Game.instance.gameObject.SetActive(false);
		});
	}

	public void Hide()
	{
		// Also hides the native ad and the banner.
		isShown = false;
		gameObject.SetActive(false);
		AppodealNative.hide();

		AppodealManager.instance.HideBanner();
	}
}
