/*
 * Register gives the engine host one builder per scene name, and the host runs that builder when a
 * level of that name is loaded. While a builder runs, Awake is held back; after it returns, every
 * active root is woken. Each builder makes objects through the small helpers, which give every x
 * and y relative to the parent, and then fills the game components' public fields with the objects
 * made for them. Objects passed to MakePrefab leave the scene and become templates for
 * Instantiate. RowList, placed under the score and tournament lists, restacks any rows put under
 * it.
 */
using System;
using System.Linq;
using UnityEngine;
using TMPro;

/// <summary>
/// The game's scenes, built in code as the editor's scene files would hold them. Menus rest at
/// x = 0 and hide themselves in Start; the result menus rest one screen to the right.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every name starts with the four letters "icon", which Selectors strips when it names its
	/// rows; the icons and selector rows come out in this order.
	/// </summary>
	static readonly string[] modeIcons = { "iconClassic", "iconArcade", "iconZen", "iconRelay" };
	/// <summary>
	/// The order of the five styles sets each style slide's x (index times 1080), the order of the
	/// tile templates and the order of the row backgrounds.
	/// </summary>
	static readonly string[] styleNames = { "Classical", "Pop", "Rock", "Jazz", "Kids" };
	/// <summary>
	/// The first item of each pair matches LocalizationManager's list, in the same order, and
	/// becomes the label's name; the second item is the text shown.
	/// </summary>
	static readonly string[][] languages = {
		new[] { "English", "English" }, new[] { "Russian", "Русский" }, new[] { "French", "Français" }, new[] { "German", "Deutsch" },
		new[] { "Chinese Simplified", "简体中文" }, new[] { "Japanese", "日本語" }, new[] { "Korean", "한국어" }, new[] { "Italian", "Italiano" },
		new[] { "Portuguese (Portugal)", "Português" }, new[] { "Spanish", "Español" }
	};

	public static void Register ()
	{
		// Registering only stores the builders, and a later call with the same name replaces the
		// earlier one; nothing is built until a load names the scene.
		EngineHost.RegisterScene ("Boot", Boot);
		EngineHost.RegisterScene ("Main", MainScene);
		EngineHost.RegisterScene ("Tiles", Tiles);
	}

	static GameObject Obj (string name, Component parent = null, float x = 0, float y = 0)
	{
		// A new object starts as a scene root; SetParent moves it under the parent and takes it
		// out of the roots.
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		// The position is set after parenting, so x and y always count from the parent's origin,
		// or from the world origin for a root.
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static T Add<T> (string name, Component parent = null, float x = 0, float y = 0) where T : Component
	{
		return Obj (name, parent, x, y).AddComponent<T> ();
	}

	static TextMeshPro Label (string name, Component parent, float x = 0, float y = 0, string text = "")
	{
		TextMeshPro tm = Add<TextMeshPro> (name, parent, x, y);
		tm.text = text;
		return tm;
	}

	static tk2dSprite Sprite (string name, Component parent, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		tk2dSprite s = Add<tk2dSprite> (name, parent, x, y);
		// Only the size is filled in, which gives the sprite its width and height (100 by 100
		// unless given).
		s.CurrentSprite = new tk2dSpriteDefinition { size = new Vector3 (w, h, 0) };
		return s;
	}

	static tk2dUIItem Button (string name, Component parent, float x, float y, GameObject target, string method)
	{
		tk2dUIItem item = Add<tk2dUIItem> (name, parent, x, y);
		// The press goes to target rather than to the button itself, so several buttons can share
		// one receiver, such as the action mapper.
		item.sendMessageTarget = target;
		item.SendMessageOnDownMethodName = method;
		return item;
	}

	static GameObject[] Icons (Component parent, string[] names)
	{
		// One 100 by 100 sprite per name, all stacked at the parent's origin.
		return names.Select (n => Sprite (n, parent).gameObject).ToArray ();
	}

	/// <summary>One selector row per mode, each with the three option labels.</summary>
	static GameObject[] Selectors (Component parent, float spacing)
	{
		return modeIcons.Select (n => {
			// Substring (4) turns "iconClassic" into "selectorClassic"; all four rows sit at the
			// same spot, 300 below the parent.
			GameObject row = Obj ("selector" + n.Substring (4), parent, 0, -300);
			// The three labels sit at -spacing, 0 and +spacing, so a spacing of 320 gives x =
			// -320, 0 and 320.
			Label ("Easy", row.transform, -spacing);
			Label ("Normal", row.transform);
			Label ("Hard", row.transform, spacing);
			return row;
		}).ToArray ();
	}

	static pt1_ScoresRow RowPrefab ()
	{
		pt1_ScoresRow row = Add<pt1_ScoresRow> ("ScoresRow");
		row.tmSongName = Label ("tmSongName", row, -250);
		row.tmSongScore = Label ("tmSongScore", row, 200);
		row.btnStart = Add<tk2dUIItem> ("btnStart", row, 450);
		Label ("Play", row.btnStart);
		row.modeIcons = Icons (row, modeIcons);
		row.styleBacks = Icons (row, styleNames.Select (s => "back" + s).ToArray ());
		row.noteIcon = Sprite ("noteIcon", row, -480).gameObject;
		// The icon is hidden in the template, so each copy starts with it hidden.
		row.noteIcon.SetActive (false);
		// As a template, the row is out of the roots and never active in the hierarchy. It gets no
		// Awake, Start or Update, and neither Commands.Find nor Show can see it.
		EngineHost.MakePrefab (row.gameObject);
		return row;
	}

	static void Boot ()
	{
		GameObject boot = Obj ("Boot");
		boot.AddComponent<Collider> ();
		boot.AddComponent<test> ();
	}

	static void Tiles ()
	{
		Add<Camera> ("Main Camera");
		// The material carries only its name.
		Add<TileGenerator> ("TileGenerator").blackTileMaterial = new Material { name = "black" };
	}

	static void MainScene ()
	{
		Add<Camera> ("Main Camera");
		pt1_SongsConfig config = Add<pt1_SongsConfig> ("SongsConfig");
		// Mono clips at 44100 Hz, so the lengths in samples give 0.1 s (4410), 0.5 s (22050), 2 s
		// (88200) and 1 s (44100).
		config.sndMenuClick = AudioClip.Create ("menuClick", 4410, 1, 44100, false);
		config.sndTileMiss = AudioClip.Create ("tileMiss", 22050, 1, 44100, false);
		config.sndVictory = AudioClip.Create ("victory", 88200, 1, 44100, false);
		config.sndTimeOut = AudioClip.Create ("timeOut", 44100, 1, 44100, false);
		Add<AppodealManager> ("AppodealManager");
		GameObject actions = Add<pt1_ActionMapper> ("ActionMapper").gameObject;
		// A root at the origin that spans the whole 1080 by 1920 screen.
		Sprite ("Background", null, 0, 0, 1080, 1920).gameObject.AddComponent<spriteColor2Dtk> ();

		// The round: tiles scroll under the song choice, which the first tap hides.
		pt1_Game game = Add<pt1_Game> ("Game");
		GameObject bottom = Obj ("BottomPanel", game, 0, -600);
		game.bottomPanel = bottom;
		pt1_scrollStyle styles = Add<pt1_scrollStyle> ("StyleScroll", bottom.transform, 0, 250);
		styles.slideWidth = 1080;
		// Slides stand one slide width apart: Classical 0, Pop 1080, Rock 2160, Jazz 3240, Kids
		// 4320. Tournament (index 5) is put back at 0, on top of Classical.
		styles.items = styleNames.Concat (new[] { "Tournament" }).Select ((n, i) => Label (n, styles, i < 5 ? i * 1080 : 0).gameObject).ToArray ();
		// The song scroll sits inside a holder half a screen (540) left of the bottom panel's
		// centre.
		pt1_scrollSong songs = Add<pt1_scrollSong> ("SongScroll", Obj ("Songs", bottom.transform, -540).transform);
		songs.slideWidth = 700;
		styles.songsContent = songs.gameObject;
		TextMeshPro songLabel = Label ("SongLabel", null);
		// pt1_AlignByText reads the TextMeshPro on its parent, so the note icon must sit directly
		// under a label, here and in ResultParts.
		Sprite ("noteIcon", songLabel).gameObject.AddComponent<pt1_AlignByText> ();
		styles.prefabSong = EngineHost.MakePrefab (songLabel.gameObject);
		game.textScore = Label ("textScore", game, 0, 850);
		game.tmTournir = Label ("tmTournir", game, 0, 750);
		// The miss field covers the round at the Game's origin and sends OnTapWhite to the Game;
		// the "white" command presses it one column beside the next tile.
		game.missField = Button ("MissField", game, 0, 0, game.gameObject, "OnTapWhite").gameObject;
		game.tilePrefabs = styleNames.Select (n => {
			// 270 by 480 is a quarter of the 1080 by 1920 screen each way, so a tile fills one
			// cell of a four by four grid.
			tk2dSprite tile = Sprite ("Tile" + n, null, 0, 0, 270, 480);
			// Each tile is its own receiver, so a press sends OnTap to the tile that was hit.
			tile.gameObject.AddComponent<tk2dUIItem> ().sendMessageTarget = tile.gameObject;
			tile.GetComponent<tk2dUIItem> ().SendMessageOnDownMethodName = "OnTap";
			tile.gameObject.AddComponent<Collider> ();
			tile.gameObject.AddComponent<pt1_Tile> ();
			return EngineHost.MakePrefab (tile.gameObject);
		}).ToArray ();
		// The red tile gets no button, so a tap on it falls to whatever lies under it.
		tk2dSprite red = Sprite ("RedTile", null, 0, 0, 270, 480);
		red.gameObject.AddComponent<pt1_RedTile> ();
		game.tileRedPrefab = EngineHost.MakePrefab (red.gameObject);
		game.beginIcon = EngineHost.MakePrefab (Sprite ("BeginIcon", null).gameObject);
		game.delayIcon = EngineHost.MakePrefab (Sprite ("DelayIcon", null).gameObject);

		pt1_MainMenu main = Add<pt1_MainMenu> ("MainMenu");
		tk2dSprite mainBack = Sprite ("MainBack", main, 0, 0, 540, 960);
		mainBack.gameObject.AddComponent<scale2Dtk> ().fitSpriteFullscreen = true;
		Add<tk2dUILayout> ("MainPanel", main).gameObject.AddComponent<scaleFull2d> ();
		string[] mainLabels = { "Classic", "Arcade", "Zen", "Relay", "Tournament", "Settings", "Help" };
		// With seven labels, y runs 600, 400, …, -600; they are plain labels under MainBack, not
		// buttons.
		for (int i = 0; i < mainLabels.Length; i++)
			Label (mainLabels [i], mainBack, 0, 600 - i * 200);

		pt1_SettingsMenu settings = Add<pt1_SettingsMenu> ("SettingsMenu");
		Label ("Settings", settings, 0, 850);
		settings.scrollArea = Add<tk2dUIScrollableArea> ("ScrollArea", settings);
		GameObject content = Obj ("Content", settings.scrollArea);
		settings.panelMain = Obj ("panelMain", content.transform);
		string[] rows = { "Sound", "Language", "Review", "Rate", "Help" };
		// The rows run at y 500, 310, 120, -70 and -260.
		for (int i = 0; i < rows.Length; i++)
			Label (rows [i], settings.panelMain.transform, 0, 500 - i * 190);
		// GetChild (0) is the Sound label because it was the first child made under panelMain.
		settings.tmMute = Label ("tmMute", settings.panelMain.transform.GetChild (0), 300);
		settings.panelLang = Obj ("panelLang", content.transform);
		for (int i = 0; i < languages.Length; i++)
			Label ("Selected", Label (languages [i] [0], settings.panelLang.transform, 0, 800 - i * 190, languages [i] [1]), 350);

		pt1_SmallSettingsMenu small = Add<pt1_SmallSettingsMenu> ("SmallSettingsMenu");
		Label ("Options", small, 0, 850);
		small.iconStyle = Icons (small, modeIcons);
		small.selectorMenu = Selectors (small, 320);
		small.selector = Sprite ("selector", small, 0, -300).gameObject;

		pt1_ScoresMenu scores = Add<pt1_ScoresMenu> ("ScoresMenu");
		scores.tmTopLabel = Label ("tmTopLabel", scores, 0, 850);
		tk2dUIScrollableArea scoresArea = Add<tk2dUIScrollableArea> ("ScrollArea", scores);
		// 70 rows at RowList's spacing of 200 give 14000.
		scoresArea.ContentLength = 70 * 200;
		scores.rowContent = Obj ("Content", scoresArea).AddComponent<RowList> ().transform;
		// Each list gets its own template, so the scores and tournament menus never share one row
		// object.
		scores.rowPrefab = RowPrefab ();
		scores.selectorMenu = Selectors (scores, 110);
		scores.selector = Sprite ("selector", scores, 0, -300).gameObject;

		pt1_TourMenu tour = Add<pt1_TourMenu> ("TourMenu");
		Label ("Tournament", tour, 0, 850);
		tk2dUIScrollableArea tourArea = Add<tk2dUIScrollableArea> ("ScrollArea", tour);
		tourArea.ContentLength = 8 * 200;
		tour.rowContent = Obj ("Content", tourArea).AddComponent<RowList> ().transform;
		tour.rowPrefab = RowPrefab ();
		tour.tmResultScore = Label ("tmResultScore", tour, 0, 700);
		// Again is a real button that sends TournirPlayClick to the action mapper; tmAgain is its
		// caption.
		tour.tmAgain = Label ("tmAgain", Button ("btnAgain", tour, 0, -800, actions, "TournirPlayClick"));

		// Parked at x = 1080, these menus are skipped by the show command, which ignores anything
		// whose root has |x| of 1080 or more.
		pt1_RestartMenu restart = Add<pt1_RestartMenu> ("RestartMenu", null, 1080);
		// The out arguments write the five labels straight into the menu's fields.
		GameObject[] parts = ResultParts (restart, actions, out restart.textScore, out restart.textBest, out restart.textSongName, out restart.textRestart, out restart.textRestartDisabled);
		restart.buttonRestart = parts [0];
		restart.buttonRestartDisabled = parts [1];
		restart.iconStyle = Icons (restart, modeIcons);
		pt1_RestartMenu2 restart2 = Add<pt1_RestartMenu2> ("RestartMenu2", null, 1080);
		parts = ResultParts (restart2, actions, out restart2.textScore, out restart2.textBest, out restart2.textSongName, out restart2.textRestart, out restart2.textRestartDisabled);
		restart2.buttonRestart = parts [0];
		restart2.buttonRestartDisabled = parts [1];
		restart2.iconStyle = Icons (restart2, modeIcons);

		pt1_HelpMenu help = Add<pt1_HelpMenu> ("HelpMenu");
		Sprite ("HelpBack", help, 0, 0, 540, 960).gameObject.AddComponent<scale2Dtk> ().fitSpriteHalfFullscreen = true;
		Label ("help_text", help);

		pt1_InfoMenu info = Add<pt1_InfoMenu> ("InfoMenu");
		info.iconStyle = Icons (info, modeIcons);
		// A TextMeshProUGUI rather than a TextMeshPro, so LocalizationManager.TranslateAllObjects,
		// which looks only for TextMeshPro, leaves it alone.
		info.tmInfo = Add<TextMeshProUGUI> ("tmInfo", info);

		LoadingMenu loading = Add<LoadingMenu> ("LoadingMenu");
		// The label is named after its English text, which is also the key a translation looks up.
		Label ("Connecting...", loading);
	}

	/// <summary>The texts and buttons both result menus share; returns the live and the greyed continue button.</summary>
	static GameObject[] ResultParts (Component menu, GameObject actions, out TextMeshPro score, out TextMeshPro best, out TextMeshPro songName, out TextMeshPro restart, out TextMeshPro restartDisabled)
	{
		// The y positions run from the top down: song name 600, score 300, best 150, continue
		// -200, restart -400, and menu and scores -600.
		songName = Label ("textSongName", menu, 0, 600);
		Sprite ("noteIcon", songName).gameObject.AddComponent<pt1_AlignByText> ();
		score = Label ("textScore", menu, 0, 300);
		best = Label ("textBest", menu, 0, 150);
		tk2dUIItem live = Button ("buttonRestart", menu, 0, -200, actions, "ContinueClick");
		restart = Label ("textRestart", live);
		// The greyed continue shares the live one's spot but has no tk2dUIItem, so pressing it
		// does nothing.
		GameObject disabled = Obj ("buttonRestartDisabled", menu, 0, -200);
		restartDisabled = Label ("textRestartDisabled", disabled.transform);
		Label ("Restart", Button ("btnRestart", menu, 0, -400, actions, "RestartClick"));
		Label ("Menu", Button ("btnMenu", menu, -300, -600, actions, "MenuClick"));
		Label ("Scores", Button ("btnScores", menu, 300, -600, actions, "ScoresClick"));
		// The live button comes first, then the greyed one; the callers rely on this order.
		return new[] { live.gameObject, disabled };
	}
}

/// <summary>The scene's list layout: stands the rows added under it one under another, 200 apart.</summary>
public class RowList : MonoBehaviour
{
	/// <summary>
	/// SetParent calls this on the new parent whenever a row is added. Every child is then moved to
	/// x 0 and y = -200 × its index, so the third row lands at -400.
	/// </summary>
	void OnTransformChildrenChanged ()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild (i).localPosition = new Vector3 (0, i * -200, 0);
	}
}
