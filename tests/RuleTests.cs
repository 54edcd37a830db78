/*
 * Checks the game's rules through the shared GameTest fixture. Private members of pt1_Game are
 * reached by reflection to replace notes and to call note preparation and sound loading. Public
 * fields are set directly before a menu is shown, a tile is tapped or a script is run. Results are
 * then read back from PlayerPrefs, menu text, component state or the log.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Looks up a non-public instance method on pt1_Game by name and invokes it on the shared Game
	/// with one argument; a misspelled name leaves GetMethod returning null, so the call throws.
	/// </summary>
	static void CallPrivate (string method, object arg)
	{
		typeof(pt1_Game).GetMethod (method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke (Game, new[] { arg });
	}

	/// <summary>
	/// Overwrites the private notes array only, so tests follow it with PrepareNotes to rebuild
	/// tileNotes.
	/// </summary>
	static void SetNotes (params pt1_Note[] notes)
	{
		typeof(pt1_Game).GetField ("notes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (Game, notes);
	}

	[Fact]
	public void PrepareNotesShiftsToZeroAndGivesEachPeriodATileEmptyOnesIncluded ()
	{
		SetNotes (new[] { 1000, 1250, 2000 }.Select (t => new pt1_Note { time = t }).ToArray ());
		CallPrivate ("PrepareNotes", 250f);
		// Times 1000, 1250 and 2000 shift to 0, 250 and 1000; with a 250 period they fall into
		// periods 0, 1 and 4, leaving periods 2 and 3 as empty tiles.
		Assert.Equal (new[] { 1, 1, 0, 0, 1 }, Game.tileNotes.Select (t => t.notes.Length));
		Assert.Equal (new[] { 0, 250, 1000 }, Game.tileNotes.SelectMany (t => t.notes).Select (n => n.time));
	}

	[Fact]
	public void LoadSoundAndAPlayedNoteWrapATonePastEitherEndByOneCycle ()
	{
		Game.sounds = new AudioClip[100];
		// On a 100-slot array, -1 wraps to 99 and 100 wraps to 0, which the clip names confirm.
		CallPrivate ("LoadSound", -1);
		CallPrivate ("LoadSound", 100);
		Assert.Equal ("99", Game.sounds [99].name);
		Assert.Equal ("0", Game.sounds [0].name);
		// A note with tone -1 must likewise sound as clip 99 once its tile is checked.
		SetNotes (new pt1_Note { tone = -1, played = -1 });
		CallPrivate ("PrepareNotes", 250f);
		Game.activeHeight = 1;
		Game.CheckNotesForTile (new GameObject ().AddComponent<pt1_Tile> ());
		Assert.Contains ("sound 99 volume", Log);
	}

	/// <summary>
	/// Rows expecting 2 differ from a scoring row only by a later time, a missing tile or a lower
	/// speed; arcade scores the tile count.
	/// </summary>
	[Theory]
	[InlineData (pt1_GameMode.classic, 10, 41f, 0f, 26)]
	[InlineData (pt1_GameMode.classic, 10, 60f, 0f, 2)]
	[InlineData (pt1_GameMode.classic, 9, 41f, 0f, 2)]
	[InlineData (pt1_GameMode.relay, 10, 0f, 5.5f, 16)]
	[InlineData (pt1_GameMode.relay, 10, 0f, 3.5f, 2)]
	[InlineData (pt1_GameMode.arcade, 10, 0f, 0f, 10)]
	public void ATournamentRoundScoresByItsModesFormulaInBothResultMenus (pt1_GameMode mode, int tiles, float time, float speed, int score)
	{
		Run ("ActionMapper TournirClick", "ActionMapper TournirPlayClick");
		Game.mode = mode;
		Game.idActiveTile = tiles;
		Game.classicModeTilesCount = 10;
		Game.levelBeginTime = time;
		Game.speed = speed;
		pt1_RestartMenu.instance.Show ();
		Assert.Equal (score, PlayerPrefs.GetInt ("Final Countdown_tournir_score"));
		// Resetting to -1 proves the second menu writes the score itself rather than inheriting
		// the first one's value.
		PlayerPrefs.SetInt ("Final Countdown_tournir_score", -1);
		pt1_RestartMenu2.instance.Show ();
		Assert.Equal (score, PlayerPrefs.GetInt ("Final Countdown_tournir_score"));
		// resultScore collects both shows, hence twice the round score.
		Assert.Equal (2 * score, pt1_TourMenu.instance.resultScore);
	}

	[Fact]
	public void TheClassicBestIsTheLowerTimeAndBelowATenthCountsAsNone ()
	{
		Run ("ActionMapper ClassicClick");
		Game.idActiveTile = Game.classicModeTilesCount;
		// A best of 0.05 is below a tenth and counts as none, so 9 is saved and the later 12,
		// being higher, is not.
		PlayerPrefs.SetFloat ("Popcorn_2_classic_best", 0.05f);
		foreach (float time in new[] { 9f, 12f })
		{
			Game.levelBeginTime = time;
			pt1_RestartMenu.instance.Show ();
		}
		Assert.Equal (9f, PlayerPrefs.GetFloat ("Popcorn_2_classic_best"));
		PlayerPrefs.DeleteAll ();
		// With prefs cleared and only tile 1 reached, no best exists, so a dash is shown.
		Game.idActiveTile = 1;
		pt1_RestartMenu.instance.Show ();
		Assert.EndsWith ("-", pt1_RestartMenu.instance.textBest.text);
		Assert.StartsWith ("1 of 13. ", pt1_RestartMenu.instance.textScore.text);
	}

	[Fact]
	public void TheScoresTableShowsAFloatBestAnIntBestOrADash ()
	{
		PlayerPrefs.SetFloat ("Popcorn_2_classic_best", 12.34f);
		PlayerPrefs.SetInt ("Popcorn_1_arcade_best", 7);
		pt1_ScoresMenu.instance.Show (pt1_GameMode.classic);
		Assert.Equal ("Best: 12.3 sec", Row (0).tmSongScore.text);
		Assert.Equal ("Best: -", Row (1).tmSongScore.text);
		pt1_ScoresMenu.instance.Show (pt1_GameMode.arcade);
		Assert.Equal ("Best: 7 tiles", Row (0).tmSongScore.text);
	}

	static pt1_ScoresRow Row (int i)
	{
		return pt1_ScoresMenu.instance.rowContent.GetChild (i).GetComponent<pt1_ScoresRow> ();
	}

	[Fact]
	public void ACarouselTurnsPastA150UnitDragAndStopsAtItsEnds ()
	{
		// Each pair is drag and expected position: 149 units does nothing, 151 turns one step
		// against the drag, and further drags right stop at 0.
		foreach (int[] step in new[] { new[] { -149, 0 }, new[] { -151, -1 }, new[] { 149, -1 }, new[] { 151, 0 }, new[] { 300, 0 } }) {
			Run ("drag SongScroll " + step [0], "wait 0.5");
			Assert.Equal (step [1], pt1_scrollSong.instance.pos);
		}
		Assert.Equal ("Popcorn", Game.songName);
		// -19 is the other end, where a left drag changes neither position nor song.
		pt1_scrollSong.instance.SetPos (-19);
		Run ("drag SongScroll -300", "wait 0.5");
		Assert.Equal ((-19, "Popcorn"), (pt1_scrollSong.instance.pos, Game.songName));
	}

	[Fact]
	public void GetModeOptionMapsTheSavedOrDefaultIndexThroughModesOptions ()
	{
		Game.mode = pt1_GameMode.zen;
		PlayerPrefs.SetInt ("selzen", 2);
		// Saved zen index 2 maps to 60; without a saved index classic gives 0 and relay 8.
		Assert.Equal (60, pt1_SongsConfig.instance.GetModeOption ());
		Game.mode = pt1_GameMode.classic;
		Assert.Equal (0, pt1_SongsConfig.instance.GetModeOption ());
		Game.mode = pt1_GameMode.relay;
		Assert.Equal (8, pt1_SongsConfig.instance.GetModeOption ());
	}

	[Fact]
	public void TheNativeAdResultMenuShowsForFourRoundsThenTheInterstitialOrWithNoNativeAd ()
	{
		Run ("ActionMapper ArcadeClick");
		// Rounds 1 to 4 show the native-ad menu, round 5 the other menu plus an interstitial, and
		// round 6 the other menu once native loading has failed.
		for (int round = 1; round <= 6; round++) {
			if (round == 6)
				AppodealManager.instance.onNativeFailedToLoad ();
			ClearLog ();
			Run ("ActionMapper RestartClick", "wait 0.1", "tile", "white", "wait 1.5");
			Assert.Equal (round < 5, pt1_RestartMenu2.instance.isShow);
			Assert.Equal (round >= 5, pt1_RestartMenu.instance.isShown);
			Assert.Equal (round == 5, Log.Contains ("ads: interstitial shown"));
		}
	}

	[Fact]
	public void ArcadeSpeedsUpByHalfARowEveryEightyTiles ()
	{
		Run ("ActionMapper ArcadeClick");
		// Seventy-nine taps keep speed 4; the eightieth adds half.
		for (int i = 1; i < 80; i++)
			Game.OnTapTile (null);
		Assert.Equal (4f, Game.speed);
		Game.OnTapTile (null);
		Assert.Equal (4.5f, Game.speed);
	}
}
