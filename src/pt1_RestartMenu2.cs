/*
 * Shows an end-of-round results panel. Show sets isShow and requests both a regular and a native
 * ad on every call; in a tournament it turns the round into points, saves them per song, adds them
 * to pt1_TourMenu.resultScore, keeps the highest total under "tournir_best" and opens the tour
 * menu in place of this panel. Otherwise it fills the labels for the current pt1_GameMode, updates
 * the song's best record in PlayerPrefs under song, selected option and mode, and slides the panel
 * in, deactivating pt1_Game's object afterwards. Hide clears isShow and closes the panel and
 * native ad.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class pt1_RestartMenu2 : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; pt1_ScoresMenu calls Hide through it.
	/// </summary>
	public static pt1_RestartMenu2 instance;

	public TextMeshPro textScore, textBest, textSongName, textRestart, textRestartDisabled;
	public GameObject buttonRestart, buttonRestartDisabled;
	public GameObject[] iconStyle;
	/// <summary>
	/// Set at the start of every Show, including tournament rounds, and cleared by Hide.
	/// </summary>
	public bool isShow;

	/// <summary>
	/// Captured in Start; Show reuses its y and z for the slide.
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
		isShow = true;
		AppodealManager.instance.ShowAds();
		AppodealManager.instance.ShowNative(1.0f);
		
		if(pt1_Game.instance.isTournir)
		{
			int score = 0;
			
			if(pt1_Game.instance.mode == pt1_GameMode.arcade || pt1_Game.instance.mode == pt1_GameMode.zen)
			{
				// Arcade and zen: one point per tile.
				score = pt1_Game.instance.idActiveTile;
			}else if(pt1_Game.instance.mode == pt1_GameMode.classic)
			{	
				// Classic: the time bonus applies only once idActiveTile reaches
				// classicModeTilesCount; levelBeginTime 47 gives 6*6/6 = 6, and 30 tiles add 30/4
				// = 7, so 13.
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
				// Relay: speed 5 with 20 tiles gives 1*1*6 = 6 plus 20/4 = 5, so 11; at speed 4 or
				// below only the tile part counts.
				float relayForTour = pt1_Game.instance.speed - 4.0f;
				if(relayForTour > 0)
				{
					score = Mathf.RoundToInt(relayForTour * relayForTour * 6);
				}
				score += pt1_Game.instance.idActiveTile / 4;
			}
			
			PlayerPrefs.SetInt(pt1_Game.instance.songName + "_tournir_score", score);
			
			// The running tour total, not the round score, decides whether "tournir_best" is
			// raised.
			pt1_TourMenu.instance.resultScore += score;
			
			int best = PlayerPrefs.GetInt("tournir_best", 0);
			if(pt1_TourMenu.instance.resultScore > best)
			{
				best = pt1_TourMenu.instance.resultScore;
				
				PlayerPrefs.SetInt("tournir_best", best);
				PlayerPrefs.Save();
			}
			
			// Tournament rounds stop here; the results panel stays hidden.
			pt1_TourMenu.instance.Show();
			return;
		}
		
		transform.position = Vector3.zero;
		gameObject.SetActive(true);
		
		foreach(GameObject go in iconStyle)
		{
			go.SetActive(false);
		}
		// The mode's integer value indexes iconStyle, so the array must follow the enum order.
		iconStyle[(int)pt1_Game.instance.mode].SetActive(true);
		
		LocalizationManager.TranslateAllObjects();
		textScore.font = LocalizationManager.GetCurrentFont();
		textScore.text = pt1_Game.instance.textScore.text;
		
		textBest.font = LocalizationManager.GetCurrentFont();
		textBest.text = LocalizationManager.GetText("Best:") + " <#d1ae0a>";
		
		textSongName.font = LocalizationManager.GetCurrentFont();
		textSongName.text = LocalizationManager.GetText(pt1_Game.instance.songName);
		textSongName.GetTextInfo(textSongName.text);
		textSongName.GetComponentInChildren<pt1_AlignByText>().Realign();
		
		
		textRestart.font = LocalizationManager.GetCurrentFont();
		textRestart.text = LocalizationManager.GetText("Continue") + "(" + pt1_Game.instance.continums + ")";
		
		textRestartDisabled.font = LocalizationManager.GetCurrentFont();
		textRestartDisabled.text = LocalizationManager.GetText("Continue") + "(" + pt1_Game.instance.continums + ")";
		
		// Zero continums leaves only the disabled Continue button visible.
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
			// classicBest under 0.1 means no record, and a missing key reads as 0; a completed run
			// saves its time when it is lower and hides both Continue buttons.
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
			// Short of the full tile count the score line reads tiles reached "of" the total plus
			// a random phrase from three.
			if(pt1_Game.instance.idActiveTile < pt1_Game.instance.classicModeTilesCount)
			{
				int rndPhraseId = UnityEngine.Random.Range(0,3);
				textScore.text = string.Empty + pt1_Game.instance.idActiveTile + " " + LocalizationManager.GetText("of") + " " + pt1_Game.instance.classicModeTilesCount + ". " + (LocalizationManager.GetText(rndPhraseId == 0 ? "Try Again." : rndPhraseId == 1 ? "Keep Practice." : "Almost."));
			}
			
		}else if(pt1_Game.instance.mode == pt1_GameMode.relay)
		{
			float relay = pt1_Game.instance.speed;
			float relayBest = PlayerPrefs.GetFloat(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_relay_best");
			
			// Relay best is the highest speed reached, shown to three decimals.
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
			
			// Zen best counts tiles; a best of 0 is printed as a dash.
			if(zen > zenBest)
			{
				zenBest = zen;
				PlayerPrefs.SetInt(pt1_Game.instance.songName + "_" + pt1_SongsConfig.instance.GetSelectedOption(pt1_Game.instance.mode) + "_zen_best", zenBest);
			}
			
			// Once zenTime is at or below zero, no Continue button is offered.
			if(pt1_Game.instance.zenTime <= 0.0f)
			{
				buttonRestartDisabled.SetActive(false);
				buttonRestart.SetActive(false);
			}
			
			textScore.text = string.Empty + zen + " " + LocalizationManager.GetText("tiles");
			textBest.text += (zenBest == 0 ? "-" : zenBest + " " + pt1_SongsConfig.instance.GetModeMetrics(pt1_Game.instance.mode));			
			
		}else if(pt1_Game.instance.mode == pt1_GameMode.arcade)
		{
			// Arcade best also counts tiles, with 0 shown as a dash.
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
		
		// Placed 1920 times the camera aspect to the right, then after a 1 s delay slid to x 0
		// over 0.2 s; pt1_Game's object goes inactive when it arrives.
		transform.localPosition = new Vector3(1920.0f * Camera.main.aspect, startPos.y, startPos.z);
		DOTween.To(()=>transform.localPosition, x=>transform.localPosition = x, new Vector3(0.0f, startPos.y, startPos.z), 0.2f).SetDelay(1.0f).OnComplete(()=>{
			pt1_Game.instance.gameObject.SetActive(false);
		});
	}
	
	public void Hide()
	{
		isShow = false;
		gameObject.SetActive(false);
		AppodealNative.hide();
	}
}
