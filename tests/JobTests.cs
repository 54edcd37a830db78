/*
 * Each test drives the game through the base class's text commands (taps on tiles or white, waits,
 * list drags, presses and named calls), starting from a game that the base constructor has already
 * booted on wiped prefs. It then checks the game's state, the saved PlayerPrefs, scene objects and
 * the console log, where the stubs print sounds, leaderboard reports and opened links. Run fails a
 * test as soon as any command logs "error:". StartUpTest seeds prefs in BeforeStart, which the
 * base constructor calls after the wipe and before loading Boot, so that boot on a German culture
 * already sees them.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, run as the Player runs it.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Obj uses First, so a missing object name throws here instead of returning null.
	/// </summary>
	static string Text (string name)
	{
		return Obj (name).GetComponent<TMP_Text> ().text;
	}

	/// <summary>The current song's label stands mid-screen with its note icon beside it.</summary>
	static void AssertCentred (string song)
	{
		// Single fails when no SongLabel clone shows the song, and also when two or more do, so
		// exactly one visible label per song is part of the check.
		Transform label = EngineHost.SceneObjects ().Select (g => g.transform).Single (t => t.name == "SongLabel(Clone)" && t.GetComponent<TMP_Text> ().text == song);
		Assert.Equal (0f, label.position.x);
		Assert.InRange (label.GetChild (0).position.x, 1f, 539f);
	}

	static float[] RowYs (Transform content)
	{
		// Enumerating a Transform yields its direct children in order, so this lists each row's
		// local y. Callers expect 0, -200, -400 and so on.
		return content.Cast<Transform> ().Select (r => r.localPosition.y).ToArray ();
	}

	[Fact]
	public void BootLoadsMainAtItsFirstFrameAndLogsAClick ()
	{
		// Boot is reloaded without the wait the constructor used, so Main is not loaded yet. The
		// mouse-down must then log Clicked and bring MainMenu up at once.
		Run ("load Boot");
		Assert.DoesNotContain (EngineHost.SceneObjects (), g => g.name == "MainMenu");
		Run ("Boot OnMouseDown");
		Assert.Contains ("Clicked", Log);
		Assert.True (Obj ("MainMenu").activeInHierarchy);
	}

	[Fact]
	public void ChoosingAStyleAndASongLoadsItsNotesAndKeepsThePagePerStyle ()
	{
		// Negative drags move both lists forward. The note counts per tile (2, 1, 1, 0, 0, 0, 1)
		// and the first tile's tones 48 and 55 pin down what was loaded for À toi.
		Run ("drag StyleScroll -300", "wait 0.5", "drag SongScroll -200", "wait 0.5");
		Assert.Equal (pt1_SongStyle.pop, Game.songStyle);
		Assert.Equal ("À toi", Game.songName);
		AssertCentred ("À toi");
		Assert.Equal (new[] { 2, 1, 1, 0, 0, 0, 1 }, Game.tileNotes.Select (t => t.notes.Length));
		Assert.Equal (new[] { 48, 55 }, Game.tileNotes [0].notes.Select (n => n.tone));
		// Going back to the first style gives Popcorn, and going forward again gives À toi rather
		// than the style's first song, which shows the chosen song is kept per style.
		Run ("drag StyleScroll 300", "wait 0.5");
		Assert.Equal ("Popcorn", Game.songName);
		Run ("drag StyleScroll -300", "wait 0.5");
		Assert.Equal ("À toi", Game.songName);
	}

	[Fact]
	public void ClassicCountsTheTimeOfTheWholeSongAndKeepsTheBest ()
	{
		Run ("ActionMapper ClassicClick", "wait 0.2");
		Assert.Equal (13, Game.classicModeTilesCount);
		Tap (1);
		// activeHeight is still 480 two seconds after the first tap, so classic does not scroll on
		// time alone.
		Run ("wait 2");
		Assert.Equal ((pt1_GameState.play, 480f), (Game.state, Game.activeHeight));
		// 1 + 12 = 13 taps, matching classicModeTilesCount, which completes the song.
		Tap (12);
		Assert.Contains ("sound victory", Log);
		Assert.True (pt1_RestartMenu2.instance.isShow);
		// Best keys read as song_option_mode. The zen test sets selzen to 0 and reads
		// Popcorn_0_zen_best, and this classic round, with no option set, writes under 2.
		float best = PlayerPrefs.GetFloat ("Popcorn_2_classic_best");
		Assert.Equal (Game.levelBeginTime, best);
		Assert.Equal (best.ToString ("F1") + " sec", pt1_RestartMenu2.instance.textScore.text);
		Assert.EndsWith (best.ToString ("F1") + " sec", pt1_RestartMenu2.instance.textBest.text);
		Assert.False (pt1_RestartMenu2.instance.buttonRestart.activeSelf);
	}

	[Fact]
	public void ArcadeScrollsAtTheOptionsSpeedUntilATileLeavesTheScreen ()
	{
		// The options value 2 must give arcade a speed of 6.
		PlayerPrefs.SetInt ("selarcade", 2);
		Run ("ActionMapper ArcadeClick", "wait 0.2");
		Assert.Equal (6f, Game.speed);
		Tap (2);
		Run ("wait 4");
		// With no taps for four seconds the round ends with activeHeight below idActiveTile × 480,
		// and the score is the 2 tapped tiles.
		Assert.True (Game.activeHeight < Game.idActiveTile * 480);
		Assert.Equal ("2 tiles", pt1_RestartMenu2.instance.textScore.text);
		Assert.Equal (2, PlayerPrefs.GetInt ("Popcorn_2_arcade_best"));
	}

	[Fact]
	public void ZenCountsDownWarnsAtTwoSecondsAndCountsTiles ()
	{
		// Option 0 gives 15 seconds. Counting from the tap, 0.25 + 12.6 = 12.85 s still leaves
		// more than 2 s, and the next 0.2 s passes 13 s, where timeOut must sound. After 2.5 s
		// more the 15 s are gone.
		PlayerPrefs.SetInt ("selzen", 0);
		Run ("ActionMapper ZenClick", "wait 0.2");
		Assert.Equal (15f, Game.zenTime);
		Tap (1);
		Run ("wait 12.6");
		Assert.DoesNotContain ("sound timeOut", Log);
		Run ("wait 0.2");
		Assert.Contains ("sound timeOut", Log);
		Run ("wait 2.5");
		Assert.Equal ("1 tiles", pt1_RestartMenu2.instance.textScore.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Popcorn_0_zen_best"));
		Assert.False (pt1_RestartMenu2.instance.buttonRestart.activeSelf);
	}

	[Fact]
	public void RelaySpeedsUpByTheOptionEachSecondAndKeepsTheBestSpeed ()
	{
		// Relay option 2 starts at speed 2. One second after the tap (its 0.25 s wait plus 0.75 s)
		// the speed must be about 2.16.
		PlayerPrefs.SetInt ("selrelay", 2);
		Run ("ActionMapper RelayClick", "wait 0.2");
		Assert.Equal (2f, Game.speed);
		Tap (1);
		Run ("wait 0.75");
		Assert.InRange (Game.speed, 2.159f, 2.161f);
		// After five more seconds the round has ended, and the best saved is the speed reached.
		Run ("wait 5");
		Assert.Equal (Game.speed, PlayerPrefs.GetFloat ("Popcorn_2_relay_best"));
	}

	[Fact]
	public void ATappedTilePlaysItsNotesAndNothingWhenMuted ()
	{
		// The first tile's notes sound as 54 at volume 1 and 61 at volume 0.8.
		Run ("ActionMapper ZenClick", "wait 0.2", "tile", "wait 0.5");
		Assert.Contains ("sound 54 volume 1", Log);
		Assert.Contains ("sound 61 volume 0.8", Log);
		Tap (12);
		Run ("wait 0.5");
		ClearLog ();
		// After the log is cleared, the next tile's 54 sounds at once but 61 is not heard within
		// 0.05 s. It comes within the following 0.2 s, so the second note is delayed.
		Run ("tile", "wait 0.05");
		Assert.Contains ("sound 54 volume 1", Log);
		Assert.DoesNotContain ("sound 61", Log);
		Run ("wait 0.2");
		Assert.Contains ("sound 61 volume 0.8", Log);
		// Muted notes are still printed. The stub prints volume × AudioListener.volume, so "volume
		// 0" shows that mute zeroed the listener volume.
		Run ("SettingsMenu SwitchMute");
		Tap (2);
		Assert.Contains ("sound 58 volume 0", Log);
	}

	[Fact]
	public void ATapOnWhiteBlinksARedTileAndEndsTheRound ()
	{
		Run ("ActionMapper ClassicClick", "wait 0.2", "tile");
		Transform tile = Object.FindObjectsOfType<pt1_Tile> ().Single (t => t.idTile == 1).transform;
		// Placing the next tile at local x 135 fixes a reference point. The red tile must appear
		// in the same row, 270 away from it, on one of the four listed x values.
		tile.localPosition = new Vector3 (135, tile.localPosition.y, 0);
		Vector3 next = tile.position;
		Run ("white");
		Assert.Contains ("sound tileMiss", Log);
		Assert.Equal (pt1_GameState.blink_tile, Game.state);
		Vector3 red = Object.FindObjectsOfType<pt1_RedTile> ().Single ().transform.position;
		Assert.Equal (next.y, red.y);
		Assert.Equal (270f, Mathf.Abs (red.x - next.x));
		Assert.Contains (red.x, new[] { -405f, -135f, 135f, 405f });
		// The blink lasts at most 1.2 s before the state becomes finish. One more second then lets
		// the native ad be logged.
		Run ("wait 1.2");
		Assert.Equal (pt1_GameState.finish, Game.state);
		Assert.True (pt1_RestartMenu2.instance.isShow);
		Run ("wait 1");
		Assert.Contains ("ads: native ad shown", Log);
	}

	[Fact]
	public void ContinueResumesAtTheMissedTileTwiceAtMost ()
	{
		Run ("ActionMapper ArcadeClick", "wait 0.2");
		Tap (1);
		// Each pass lets four idle seconds end the round, then continues. continums must drop 1
		// then 0, activeHeight must fall back one step (idActiveTile × 480 − 480), and the missed
		// tile must be marked firstTile so that one tap resumes play.
		for (int left = 1; left >= 0; left--) {
			Run ("wait 4", "ActionMapper ContinueClick");
			Assert.Equal (left, Game.continums);
			Assert.Equal (pt1_GameState.init, Game.state);
			Assert.Equal (Game.idActiveTile * 480 - 480, Game.activeHeight);
			Assert.Contains (Object.FindObjectsOfType<pt1_Tile> (), t => t.idTile == Game.idActiveTile && t.firstTile);
			Tap (1);
			Assert.Equal (pt1_GameState.play, Game.state);
		}
		// A third continue is refused: the round finishes and only the disabled restart button is
		// shown.
		Run ("wait 4", "ActionMapper ContinueClick");
		Assert.Equal (pt1_GameState.finish, Game.state);
		Assert.True (pt1_RestartMenu2.instance.buttonRestartDisabled.activeSelf);
		Assert.False (pt1_RestartMenu2.instance.buttonRestart.activeSelf);
	}

	[Fact]
	public void TheResultScreenRestartsTheSongOrGoesBackToTheMenu ()
	{
		// The tap, the miss and the 2.5 s wait reach the result screen. RestartClick must reset to
		// tile 0 in the init state with the game still active.
		Run ("ActionMapper ClassicClick", "wait 0.2", "tile", "white", "wait 2.5", "ActionMapper RestartClick", "wait 0.1");
		Assert.False (pt1_RestartMenu2.instance.gameObject.activeSelf);
		Assert.Equal (pt1_GameState.init, Game.state);
		Assert.Equal (0, Game.idActiveTile);
		Assert.True (Game.gameObject.activeSelf);
		Run ("ActionMapper MenuClick", "wait 0.3");
		Assert.False (Game.gameObject.activeSelf);
		Assert.True (pt1_MainMenu.instance.gameObject.activeSelf);
	}

	[Fact]
	public void TheTournamentPlaysItsRoundsScoresThemAndReportsANewBest ()
	{
		// Before any round the button reads Play and the table has 8 rows spaced 200 apart.
		Run ("ActionMapper TournirClick", "wait 0.5");
		Assert.Equal ("Play", pt1_TourMenu.instance.tmAgain.text);
		Assert.Equal (Enumerable.Range (0, 8).Select (i => i * -200f), RowYs (pt1_TourMenu.instance.rowContent));
		Run ("press btnAgain", "wait 0.3");
		AssertCentred ("Final Countdown");
		Assert.Equal (pt1_GameMode.classic, Game.mode);
		Assert.Equal ("Final Countdown", Game.songName);
		Assert.Equal (100, Game.classicModeTilesCount);
		// Four taps and then a miss must save a score of 1 for this song. Since no best exists
		// yet, 1 also becomes tournir_best and is reported to the tournament board.
		Tap (4);
		Run ("white", "wait 1.5");
		Assert.Equal (1, PlayerPrefs.GetInt ("Final Countdown_tournir_score"));
		Assert.Equal (1, PlayerPrefs.GetInt ("tournir_best"));
		Assert.Contains ("leaderboard PianoTilesTournament score 1", Log);
		Assert.Equal ("Next", pt1_TourMenu.instance.tmAgain.text);
		// The second round is zen on Canon in d.
		Run ("ActionMapper TournirPlayClick", "wait 0.3");
		Assert.Equal (pt1_GameMode.zen, Game.mode);
		Assert.Equal ("Canon in d", Game.songName);

		// Index 7 with a reset must make the button read Again and set gameCenterLogin back to
		// true. The next play wraps to index 0 and stores -1 for the first song's score.
		AppodealManager.instance.gameCenterLogin = false;
		Game.tournirSongIndex = 7;
		pt1_TourMenu.instance.ResetTable ();
		Assert.Equal ("Again", pt1_TourMenu.instance.tmAgain.text);
		Assert.True (AppodealManager.instance.gameCenterLogin);
		Run ("ActionMapper TournirPlayClick", "wait 0.3");
		Assert.Equal (0, Game.tournirSongIndex);
		Assert.Equal (-1, PlayerPrefs.GetInt ("Final Countdown_tournir_score"));
	}

	[Fact]
	public void TheScoresTableShowsEachBestHighlightsTheSongAndPlaysATappedRow ()
	{
		Run ("drag SongScroll -200", "wait 0.5", "ActionMapper ClassicClick", "wait 0.2");
		// Tapping every tile of the song finishes the round, so a classic best exists for the
		// scores table to show.
		Tap (Game.classicModeTilesCount);
		Run ("wait 1.5", "ActionMapper ScoresClick", "wait 0.6");
		Assert.Equal (Enumerable.Range (0, 70).Select (i => i * -200f), RowYs (pt1_ScoresMenu.instance.rowContent));
		// Row 1 must show that best and have its name scaled away from 1, which marks the current
		// song.
		pt1_ScoresRow canon = pt1_ScoresMenu.instance.rowContent.GetChild (1).GetComponent<pt1_ScoresRow> ();
		Assert.Equal ("Best: " + Game.levelBeginTime.ToString ("F1") + " sec", canon.tmSongScore.text);
		Assert.NotEqual (1f, canon.tmSongName.transform.localScale.x);
		// The scroll value is -50 / (70 × 200 − 920) = -50 / 13080, about -0.0038.
		Assert.Equal (-50f / (70 * 200 - 920), pt1_ScoresMenu.instance.GetComponentInChildren<tk2dUIScrollableArea> ().Value);
		// The press command with argument 22 picks one of the rows' btnStart buttons. It must
		// start À toi in classic and close the scores menu.
		Run ("press btnStart 22", "wait 0.3");
		Assert.Equal ("À toi", Game.songName);
		Assert.Equal (pt1_GameMode.classic, Game.mode);
		Assert.False (pt1_ScoresMenu.instance.gameObject.activeSelf);
	}

	[Fact]
	public void AModeOptionIsSavedAndUsedByTheNextRound ()
	{
		// Option 0 is saved at once, moves the selector to x -320 and sets the round to 50 tiles,
		// where the classic test sees 13 with no option set.
		Run ("ActionMapper ClassicClick", "wait 0.2", "ActionMapper OptionsClick", "ActionMapper OptionClick 0");
		Assert.Equal (0, PlayerPrefs.GetInt ("selclassic"));
		Assert.Equal (-320f, pt1_SmallSettingsMenu.instance.selector.transform.localPosition.x);
		Assert.Equal (50, Game.classicModeTilesCount);
	}

	[Fact]
	public void SettingsSaveMuteAndTheLanguageAndOpenTheStorePage ()
	{
		// Muting must show Off, and the language panel opens with English marked as selected.
		Run ("SettingsMenu Show", "SettingsMenu SwitchMute", "SettingsMenu LangClick");
		Assert.Equal ("Off", pt1_SettingsMenu.instance.tmMute.text);
		Assert.True (Obj ("English").transform.FindChild ("Selected").gameObject.activeSelf);
		// Choosing German must relabel the menu and the selection mark and unmark English.
		// Japanese must also switch the font.
		Run ("SettingsMenu SelectGermanLang", "SettingsMenu LangClick");
		Assert.Equal ("Klassisch", Text ("Classic"));
		Assert.Equal ("Gewählt", Obj ("German").transform.FindChild ("Selected").GetComponent<TMP_Text> ().text);
		Assert.False (Obj ("English").transform.FindChild ("Selected").gameObject.activeSelf);
		Run ("SettingsMenu SelectJapanLang");
		Assert.Equal ("japan", Obj ("Classic").GetComponent<TMP_Text> ().font.name);
		// Rate must log the store page's address through the OpenURL stub.
		Run ("SettingsMenu Rate");
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.dravolio.PianoTiles", Log);

		// isMute is reset in memory only, so the reboot must bring back mute (listener volume 0)
		// and Japanese from the saved prefs.
		pt1_SettingsMenu.isMute = false;
		Run ("load Boot", "wait 0.1");
		Assert.Equal ("クラシック", Text ("Classic"));
		Assert.Equal (0f, AudioListener.volume);
	}

	[Fact]
	public void HelpAndInfoPanelsSlideInAndOut ()
	{
		Run ("HelpMenu Show", "wait 0.3");
		Assert.Equal (0f, pt1_HelpMenu.instance.transform.localPosition.x);
		Run ("HelpMenu Hide", "wait 0.3");
		Assert.False (pt1_HelpMenu.instance.gameObject.activeSelf);
		Run ("ActionMapper ZenClick", "ActionMapper InfoClick", "wait 0.3");
		// In zen the info panel must show iconStyle 2 and not iconStyle 0, with the zen rule text.
		Assert.True (pt1_InfoMenu.instance.iconStyle [2].activeSelf);
		Assert.False (pt1_InfoMenu.instance.iconStyle [0].activeSelf);
		Assert.Equal ("Tap as many tiles as you can before the time runs out.", pt1_InfoMenu.instance.tmInfo.text);
	}

	[Fact]
	public void ScreenHelpersFitSpritesSetBoundsAndAlpha ()
	{
		// MainBack's scale of 2 and its child's scale of 0.5 multiply to 1 for the child.
		Transform back = Obj ("MainBack").transform;
		Assert.Equal ((2f, 2f), (back.localScale.x, back.localScale.y));
		Assert.Equal ((0.5f, 0.5f), (back.GetChild (0).localScale.x, back.GetChild (0).localScale.y));
		Run ("HelpMenu Show", "wait 0.02");
		Assert.Equal ((1f, 2f), (Obj ("HelpBack").transform.localScale.x, Obj ("HelpBack").transform.localScale.y));
		tk2dUILayout layout = Obj ("MainPanel").GetComponent<tk2dUILayout> ();
		Assert.Equal ((-1f, 1f), (layout.boundsMin.x, layout.boundsMax.y));
		Run ("Background SetColor 0.5");
		Assert.Equal (0.5f, Obj ("Background").GetComponent<tk2dSprite> ().color.a);
	}

	[Fact]
	public void TheTileFieldBuildsRowsOfFourAheadAndRemovesTilesBelowTheScreen ()
	{
		Run ("load Tiles", "wait 0.01");
		Mesh first = Object.FindObjectsOfType<TileElement> ().First ().GetComponent<MeshFilter> ().mesh;
		Run ("wait 1");
		// Assert.False uses the Unity Object bool conversion, which is false once the object is
		// destroyed. The first tile's mesh must therefore be gone after a second.
		Assert.False (first);
		TileElement[] tiles = Object.FindObjectsOfType<TileElement> ();
		// Tiles grouped by initOff form rows of four at x 0, 270, 540 and 810. None of them may
		// lie below -480.
		Assert.All (tiles.GroupBy (t => t.initOff), row => Assert.Equal (new[] { 0f, 270f, 540f, 810f }, row.Select (t => t.transform.position.x).OrderBy (x => x)));
		Assert.All (tiles, t => Assert.True (t.transform.position.y >= -480));
		// The furthest row must be at least 1920 − 480 = 1440 ahead of levelProgress. No tile of
		// the row at initOff 0 may remain.
		Assert.True (tiles.Max (t => t.initOff) - TileGenerator.instance.levelProgress >= 1920 - 480);
		Assert.DoesNotContain (tiles, t => t.initOff == 0);
	}

	[Fact]
	public void TheTracebackIntegrationsReadAsTheSdkReadsThem ()
	{
		// The integrations command must print each integration's fields joined by " | ".
		Run ("integrations");
		Assert.Contains ("admob | AdMob | 1.1.7 | Plugins/iOS/SoomlaTraceback/libAdMobTracebackIntegration.a, Plugins/Android/SoomlaTraceback/libs/AdMobTracebackIntegration.jar | ios '' | android ''", Log);
		Assert.Contains ("mopub | MoPub | 1.1.9 | Plugins/iOS/SoomlaTraceback/libMoPubTracebackIntegration.a, Plugins/Android/SoomlaTraceback/libs/MoPubTracebackIntegration.jar", Log);
	}
}

/// <summary>Start-up on a German system after a restartVersion change.</summary>
public class StartUpTest : GameTest
{
	/// <summary>
	/// A German culture gives the German system language, hence the label Klassisch.
	/// </summary>
	public StartUpTest () : base ("de-DE")
	{
	}

	/// <summary>
	/// These are seeded after the base wipe and before Boot runs.
	/// </summary>
	protected override void BeforeStart ()
	{
		PlayerPrefs.SetInt ("restartVersion", 4);
		PlayerPrefs.SetInt ("tournir_best", 9);
	}

	[Fact]
	public void TheMainMenuComesUpInTheSystemLanguageAfterPrefsAreWipedOnce ()
	{
		// Seeing restartVersion 4, the boot wipes prefs, so tournir_best reads 0, and it stores 5.
		// The second boot then keeps the re-set 9, so the wipe happens only once.
		Assert.Equal ("Klassisch", Obj ("Classic").GetComponent<TMP_Text> ().text);
		Assert.Equal (0, PlayerPrefs.GetInt ("tournir_best"));
		Assert.Equal (5, PlayerPrefs.GetInt ("restartVersion"));
		PlayerPrefs.SetInt ("tournir_best", 9);
		Run ("load Boot", "wait 0.1");
		Assert.Equal (9, PlayerPrefs.GetInt ("tournir_best"));
	}
}
