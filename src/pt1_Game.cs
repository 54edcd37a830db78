/*
 * Runs the tile-tapping game. A song file is parsed into notes, and the notes are grouped into one
 * slice per tile. Tiles are then spawned ahead of a scroll position that Update advances each
 * frame according to the selected mode. OnChangeSound runs the loading, the grouping and the reset
 * in that order. After that, tiles report back through OnTapTile, OnMissTile and
 * CheckNotesForTile, while Update moves the scroll, refreshes the score text and decides when the
 * round ends. Heights use 480 units per tile, and the shared state field selects which branch of
 * Update runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using TMPro;

public class pt1_Game : MonoBehaviour {
	/// <summary>
	/// Singleton set in Awake; tiles, menus and pt1_RedTile reach the running game through it.
	/// </summary>
	public static pt1_Game instance;

    public GameObject bottomPanel;

	/// <summary>
	/// Lowest track number in the loaded song; notes on this track play at full volume and all
	/// others at 0.8.
	/// </summary>
	int firstTrack;
    pt1_Note[] notes;

    
    public GameObject[] tilePrefabs;
    public GameObject tileRedPrefab;
    public GameObject beginIcon;
    public GameObject delayIcon;
    public GameObject missField;

    public TextMeshPro textScore;

    /// <summary>
    /// Id of the next tile UpdateTiles will spawn; it keeps growing past the song's tile count,
    /// which is wrapped with a modulo.
    /// </summary>
    int idTileNote;

    /// <summary>
    /// Number of tiles tapped so far, which is also the id of the tile the player must tap next.
    /// </summary>
    public int idActiveTile;
    /// <summary>
    /// Scroll position in tile ids times 480; for example 960 means the view has moved up two
    /// tiles.
    /// </summary>
    public float activeHeight;

    float nextHeight;

    float notePeriod;

    /// <summary>
    /// One entry per period-long slice of the song, built by PrepareNotes; an entry with no notes
    /// becomes a delay tile.
    /// </summary>
    public pt1_TileNote[] tileNotes = new pt1_TileNote[0];

    public pt1_GameState state;
    public pt1_GameMode mode;

    public AudioClip[] sounds;
    public int[] androidSounds;

    /// <summary>
    /// Set by OnMissTile; once the view has rolled back, the red blink tile is placed at this
    /// tile's position.
    /// </summary>
    pt1_Tile missTile;


    /// <summary>
    /// Scroll rate in tiles per second, since Update multiplies it by 480 and the frame time.
    /// </summary>
    public float speed;
    float prevClickTime;
    float lastClickTime;
    public float levelBeginTime;

    public float zenTime;

    public pt1_SongStyle songStyle;
    public string songName;
    public int songNum;

    public int countTiles;

    public int classicModeTilesCount;
    /// <summary>
    /// Seconds since the last tap in classic mode; OnTapTile resets it and Update ends the round
    /// once it passes 60.
    /// </summary>
    float classicTapTime;

    public int continums;
    /// <summary>
    /// Tap count at the last arcade speed-up, so the next speed-up comes 80 taps later.
    /// </summary>
    int lastArcadeSpeedUp;

    float relayAcceleration;

    /// <summary>
    /// Keeps the zen time-out sound to a single play per round.
    /// </summary>
    bool timeOutSignaled;

    public bool isTournir;
    public TextMeshPro tmTournir;

    public int tournirSongIndex = -1;

    /// <summary>
    /// Tap rate in taps per second, taken from the gap between the last two taps and raised by
    /// 0.1%; in classic and zen the speed drifts toward it.
    /// </summary>
    public float invClickTime;

    /// <summary>
    /// With a positive time, the throwaway object lives for that time but never less than half the
    /// clip, e.g. a 2 s clip with time 0.4 is removed after 1 s; without a time it lives for the
    /// clip length scaled by Time.timeScale.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume, float time = -1)
    {
        GameObject gameObject = new GameObject("One shot audio");
        gameObject.transform.position = position;
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = volume;
        
        audioSource.Play();
        UnityEngine.Object.Destroy(gameObject, time > 0 ? (time > clip.length * 0.5 ? time : clip.length * 0.5f) : clip.length*Time.timeScale);
    }

    /// <summary>
    /// Loads the clip for a tone from Resources under mp3/ only if that slot is empty, wrapping an
    /// out-of-range tone once by the array length: with 100 slots a tone of -3 uses slot 97 and a
    /// tone of 105 uses slot 5.
    /// </summary>
    void LoadSound(int tone)
    {
        if (tone < 0)
        {
            tone += sounds.Length;
        }
        if (tone > sounds.Length - 1)
        {
            tone -= sounds.Length;
        }
        if (sounds[tone] == null)
        {
            sounds[tone] = Resources.Load("mp3/" + tone) as AudioClip;
        }
    }

	// Use this for initialization
    void Awake() {
		instance = this;

        sounds = new AudioClip[100];

        androidSounds = new int[sounds.Length]; 
        for (int i = 0; i < sounds.Length; ++i)
        {
            androidSounds[i] = -1;
        }

        // Stays -1 until a tournament song is chosen; InitGame indexes tournirModes with it when
        // isTournir is set.
        tournirSongIndex = -1;
    }
	void Start () {


        state = pt1_GameState.init;

        bottomPanel = transform.FindChild("BottomPanel").gameObject;
        
	}

	// Update is called once per frame
	void Update () {
        if (state == pt1_GameState.play)
        {
            

            if (mode == pt1_GameMode.classic || mode == pt1_GameMode.zen)
            {
                // Classic and zen move only up to the next tile to tap, never past it, so the view
                // waits for the player.
                if (activeHeight < idActiveTile * 480)
                {
                    activeHeight += 480 * speed * Time.deltaTime;
                }
                // On reaching the target the scroll snaps to it and speed drops back to the base
                // of 4.
                if (activeHeight > idActiveTile * 480)
                {
                    activeHeight = idActiveTile * 480;
                    speed = 4.0f;
                }

                // Speed eases toward the player's tap rate, rising 1.2 per second up to 12 and
                // falling 1 per second down to 4, and stops where it meets invClickTime; taps 0.2
                // s apart give about 5.005, which a speed of 4 reaches in under a second.
                if (speed < 12 && speed < invClickTime)
                {
                    speed += Time.deltaTime*1.2f;

                    if (speed > invClickTime)
                    {
                        speed = invClickTime;
                    }
                }
                if (speed > 4 && speed > invClickTime)
                {
                    speed -= Time.deltaTime*1f;
                    if (speed < invClickTime)
                    {
                        speed = invClickTime;
                    }
                }

                if (mode == pt1_GameMode.classic)
                {
                    levelBeginTime += Time.deltaTime;

                    classicTapTime += Time.deltaTime;
                    // A full minute without a tap ends the round.
                    if (classicTapTime > 60)
                    {
                        state = pt1_GameState.finish;
                        // The second restart menu is used only when a native ad is loaded,
                        // lastShowCount is under 4 and this is not a tournament; the same choice
                        // recurs below and in pt1_RedTile.
                        if (AppodealManager.instance.isLoadedNative() && AppodealManager.instance.lastShowCount < 4 && !pt1_Game.instance.isTournir)
                        {
                            pt1_RestartMenu2.instance.Show();
                        }
                        else
                        {
                            pt1_RestartMenu.instance.Show();
                        }
                    }

                    

                    // Classic counts down the tiles still to be tapped.
                    textScore.text = "" + (classicModeTilesCount - idActiveTile) + " " + LocalizationManager.GetText("tiles");
                    if (idActiveTile >= classicModeTilesCount)
                    {
                        state = pt1_GameState.finish;

                        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndVictory, Vector3.zero);

                        if (AppodealManager.instance.isLoadedNative() && AppodealManager.instance.lastShowCount < 4 && !pt1_Game.instance.isTournir)
                        {
                            pt1_RestartMenu2.instance.Show();
                        }
                        else
                        {
                            pt1_RestartMenu.instance.Show();
                        }
                    }
                }


                if (mode == pt1_GameMode.zen)
                {
                    zenTime -= Time.deltaTime;
                    // The time-out sound plays once, when 2 s remain.
                    if (!timeOutSignaled && zenTime <= 2)
                    {
                        timeOutSignaled = true;
                        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndTimeOut, Vector3.zero);
                    }

                    if (zenTime <= 0)
                    {
                        zenTime = 0;
                        state = pt1_GameState.finish;

                        if (AppodealManager.instance.isLoadedNative() && AppodealManager.instance.lastShowCount < 4 && !pt1_Game.instance.isTournir)
                        {
                            pt1_RestartMenu2.instance.Show();
                        }
                        else
                        {
                            pt1_RestartMenu.instance.Show();
                        }
                    }
                    // Only the seconds and milliseconds components of the remaining time are
                    // shown.
                    TimeSpan timespan = TimeSpan.FromSeconds(zenTime);
                    textScore.text = string.Format("{0:D2}.{1:D3} " + LocalizationManager.GetText("sec"), timespan.Seconds, timespan.Milliseconds);
                }
            }
            else if (mode == pt1_GameMode.arcade)
            {
                // Arcade scrolls at a steady speed whether or not the player taps.
                activeHeight += 480 * speed * Time.deltaTime;
                textScore.text = "" + idActiveTile + " " + LocalizationManager.GetText("tiles");
            }
            else if (mode == pt1_GameMode.relay)
            {
                activeHeight += 480 * speed * Time.deltaTime;
                
                
                textScore.text = speed.ToString("F3") + " " + LocalizationManager.GetText("tiles/sec");

                // Relay speed grows linearly; with an acceleration of 0.08 it goes from 2 to 2.8
                // tiles per second after 10 s.
                speed += relayAcceleration*Time.deltaTime;

            }
            UpdateTiles();
        }
        else if (state == pt1_GameState.return_to_tile)
        {
            // After a miss the view rolls back at 4 tiles per second until it is just below the
            // active tile, then a red tile is placed over the missed one and pt1_RedTile ends the
            // round.
            activeHeight -= 480 * 4 * Time.deltaTime;
            if (activeHeight < idActiveTile * 480)
            {
                state = pt1_GameState.blink_tile;
                GameObject redTile = Instantiate(tileRedPrefab);
                redTile.transform.parent = missTile.transform.parent;
                redTile.transform.position = missTile.transform.position;
            }
        }
        
        

	}

    /// <summary>
    /// With reset, it only shows the panel and refreshes the style list. Without reset, it resumes
    /// the current round from the active tile: red tiles are removed, the active tile gets the
    /// start icon and the scroll is set one tile below it.
    /// </summary>
    public void Show(bool reset = true)
    {
        transform.position = Vector3.zero;
        gameObject.SetActive(true);

        if (reset)
        {
            bottomPanel.SetActive(true);
            pt1_scrollStyle.instance.OnChange();
        }
        else
        {
            state = pt1_GameState.init;

            pt1_RedTile[] redTiles = FindObjectsOfType<pt1_RedTile>();
            foreach (pt1_RedTile t in redTiles)
            {
                Destroy(t.gameObject);
            }

            pt1_Tile[] tiles = FindObjectsOfType<pt1_Tile>();
            foreach (pt1_Tile t in tiles)
            {
                if (t.idTile == idActiveTile)
                {
                    GameObject begin = Instantiate(beginIcon);
                    begin.transform.SetParent(t.transform, false);
                    begin.transform.localPosition = Vector3.zero;

                    t.firstTile = true;
                }
            }
            activeHeight = idActiveTile * 480 - 480;
            UpdateTiles();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void LoadNotes(pt1_SongInfo song)
    {
		// The JSON holds a notes array whose entries carry time, tone, track and timelen; each
		// tone is shifted by the song's transpose.
		TextAsset text = Resources.Load(song.filename) as TextAsset;
		
		JsonData rootNode = JsonMapper.ToObject(text.text);
		
		JsonData notesNode = rootNode["notes"];
		int countNotes = notesNode.Count;
		
		// Starts above the expected track numbers so the loop keeps the minimum.
		firstTrack = 1000;
		
		notes = new pt1_Note[countNotes];

		for(int i=0; i<countNotes; ++i)
		{
			JsonData noteNode = notesNode[i];

			pt1_Note note = new pt1_Note();

			note.time = (int)noteNode["time"];
			note.tone = (int)noteNode["tone"]+song.transpose;
			note.track = (int)noteNode["track"];
            note.duration = (float)(double)noteNode["timelen"];

            note.played = -1;
			
			if(note.track < firstTrack)
			{
				firstTrack = note.track;
			}
			
			notes[i] = note;

            // Every sound the song needs is loaded here, before play begins.
            LoadSound(notes[i].tone);
		}

		// PrepareNotes relies on this order, taking notes[0] as the song start and the last entry
		// as its end.
		Array.Sort(notes, new pt1_sortNote());
	}

    void PrepareNotes(float period)
    {
        notePeriod = period;

        // The loop runs backwards so notes[0] is shifted last; going forwards would zero it first
        // and leave every later time unchanged.
        for (int i = notes.Length; i > 0; --i)
        {
            notes[i - 1].time -= notes[0].time;
        }

        // The margin keeps a note that falls exactly on a boundary: with a last note at 1000 and a
        // period of 250, ceil(1000.1 / 250) = 5 tiles, so the note gets tile 4.
        int nTiles = Mathf.CeilToInt((notes[notes.Length-1].time+0.1f) / period);

        tileNotes = new pt1_TileNote[nTiles];

        int k = 0;
        int idTile = 0;

        // Each pass counts the notes that fall before the end of tile idTile, sizes that tile's
        // array, then copies them; a slice with no notes gets an empty array.
        while (k < notes.Length)
        {
            int j = k;
            int nNotesPart = 0;

            while (j < notes.Length && notes[j].time < (idTile + 1) * period)
            {
                ++nNotesPart;
                ++j;
            }

            tileNotes[idTile].notes = new pt1_Note[nNotesPart];

            j = k;
            int idNote = 0;
            while (j < notes.Length && notes[j].time < (idTile + 1) * period)
            {
                tileNotes[idTile].notes[idNote] = notes[j];
                ++j;
                ++idNote;
            }

            k += nNotesPart;
            ++idTile;
        }
    }


    public void OnChangeSound(pt1_SongStyle style, int songIndex)
    {
        List<pt1_SongInfo> songs = pt1_SongsConfig.instance.GetSongsForStyle(style);
        // An index past the style's song list is ignored and the current song stays loaded.
        if (songIndex >= songs.Count)
        {
            return;
        }
        pt1_SongInfo song = songs[songIndex];

        songStyle = style;
        songName = song.name;
        songNum = songIndex;

        LoadNotes(song);
        PrepareNotes(song.period);

        InitGame();
    }

    void InitGame()
    {
        AppodealManager.instance.HideBanner();

        state = pt1_GameState.init;

        // In a tournament the mode comes from the tournament list, and each mode keeps the fixed
        // defaults below instead of the player's mode option.
        if (isTournir)
        {
            mode = pt1_SongsConfig.instance.tournirModes[tournirSongIndex];
            
            tmTournir.font = LocalizationManager.GetCurrentFont();
            tmTournir.text = LocalizationManager.GetText("Tournament") + " (" + pt1_SongsConfig.instance.GetModeName(mode) + ")";
        }

        bottomPanel.SetActive(true);
        LocalizationManager.TranslateAllObjects();

        // Starting one tile below zero makes UpdateTiles spawn tiles 0 to 3 before play, with tile
        // 0 carrying the start icon.
        activeHeight = -480;
        nextHeight = activeHeight;
        idTileNote = 0;
        idActiveTile = 0;

        continums = 2;

        timeOutSignaled = false;

        textScore.font = LocalizationManager.GetCurrentFont();

        lastArcadeSpeedUp = 0;

        speed = 4;
        if (mode == pt1_GameMode.arcade)
        {
            if (!isTournir)
            {
                speed = pt1_SongsConfig.instance.GetModeOption();
            }
            
            textScore.text = "0 " + LocalizationManager.GetText("tiles");
        }
        zenTime = 30;
        if (mode == pt1_GameMode.zen)
        {
            if(!isTournir)
            {
                zenTime = pt1_SongsConfig.instance.GetModeOption();
            }
            textScore.text = zenTime.ToString("F3") + " " + LocalizationManager.GetText("sec");
        }

        levelBeginTime = 0.0f;

        classicModeTilesCount = 100;
        classicTapTime = 0;
        if (mode == pt1_GameMode.classic)
        {
            if (!isTournir)
            {
                classicModeTilesCount = pt1_SongsConfig.instance.GetModeOption();
            }
            // A classic option of 0 means the whole song, one tile per slice.
            if(classicModeTilesCount == 0)
            {
                classicModeTilesCount = tileNotes.Length;
            }
            textScore.text = "" + classicModeTilesCount + " " + LocalizationManager.GetText("tiles");
        }
        if (mode == pt1_GameMode.relay)
        {
            speed = 2;
            relayAcceleration = 0.08f;
            if (!isTournir)
            {
                // The relay option is in hundredths, so 8 gives 0.08 tiles per second per second.
                relayAcceleration = pt1_SongsConfig.instance.GetModeOption() / 100.0f;
            }
            
            textScore.text = speed.ToString("F3") + " " + LocalizationManager.GetText("tiles/sec");
        }

        lastClickTime = 0;

        countTiles = 0;


        // Tiles and red tiles left from a previous round are destroyed before the new ones are
        // spawned.
        pt1_Tile[] tiles = FindObjectsOfType<pt1_Tile>();
        foreach (pt1_Tile t in tiles)
        {
            Destroy(t.gameObject);
        }

        pt1_RedTile[] redTiles = FindObjectsOfType<pt1_RedTile>();
        foreach (pt1_RedTile t in redTiles)
        {
            Destroy(t.gameObject);
        }

        UpdateTiles();
    }

    void UpdateTiles()
    {
        // Spawns tiles until four tile heights (1920) lie ahead of the scroll; in classic it stops
        // at the round's tile count.
        while (activeHeight>=idTileNote*480-1920)
        {
            if(mode == pt1_GameMode.classic && idTileNote >= classicModeTilesCount)
            {
                return;
            }

            GameObject tileObj = Instantiate(tilePrefabs[(int)songStyle]);
            tileObj.transform.SetParent(transform, false);
            // Picks a random column 0 to 3, each 270 wide and centred on zero, so x is -405, -135,
            // 135 or 405; new tiles start at local height 2400.
            tileObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(0, 4) * 270 - 540 + 135, 2400, 0);

            pt1_Tile tile = tileObj.GetComponent<pt1_Tile>();

            tile.idTile = idTileNote;


            // Tile ids wrap by the song's tile count, so the song repeats for as long as tiles
            // keep coming.
            if (tileNotes[idTileNote % tileNotes.Length].notes.Length == 0)
            {
                GameObject delay = Instantiate(delayIcon);
                delay.transform.SetParent(tileObj.transform, false);
                delay.transform.localPosition = Vector3.zero;
                tile.delayTile = true;
            }
            nextHeight += 480;



            if (idTileNote == 0)
            {
                GameObject begin = Instantiate(beginIcon);
                begin.transform.SetParent(tileObj.transform, false);
                begin.transform.localPosition = Vector3.zero;

                tile.firstTile = true;
            }
            ++idTileNote;
        }
    }

    public void OnTapTile(pt1_Tile tile)
    {
        ++idActiveTile;
        classicTapTime = 0;

        // For example, taps 0.25 s apart give 4.004.
        invClickTime = 1.0f / (Time.timeSinceLevelLoad - lastClickTime) * 1.001f;
        lastClickTime = Time.timeSinceLevelLoad;

        
        ++countTiles;
        // Arcade speeds up by 0.5 every 80 taps.
        if ((mode == pt1_GameMode.arcade) && (countTiles - lastArcadeSpeedUp >= 80))
        {
            lastArcadeSpeedUp = countTiles;
            speed += 0.5f;
        }
    }

    /// <summary>
    /// A tap on the empty field during play marks the miss with a red tile snapped to the touched
    /// grid cell and switches to blink_tile; pt1_RedTile then ends the round.
    /// </summary>
    public void OnTapWhite()
    {
        if (state != pt1_GameState.play)
        {
            return;
        }

        

        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndTileMiss, Vector3.zero);

        GameObject redTile = Instantiate(tileRedPrefab);

        Vector3 pos = missField.GetComponent<tk2dUIItem>().hitPosition;

        // The column is the floor of x over 270, and the row is rounded after adding back the
        // scroll; x = -300 gives column -2 and a red tile centred at -405, the centre of the
        // leftmost tile column.
        int x = (int)Mathf.Floor(pos.x / 270);
        int missTileId = Mathf.RoundToInt((pos.y+activeHeight - 240 + 960) / 480);

        redTile.transform.position = new Vector3(x * 270 + 135, missTileId * 480 - activeHeight + 240 - 960, 0);
        
        state = pt1_GameState.blink_tile;
    }


    /// <summary>
    /// Plays each note of the tile's slice once its moment has been reached. Field played holds the
    /// id of the tile that last sounded the note, so a note sounds again on a later pass of the
    /// song but never twice for the same tile.
    /// </summary>
    public void CheckNotesForTile(pt1_Tile tile)
    {
        int ntId = tile.idTile % tileNotes.Length;

        for (int j = 0; j < tileNotes[ntId].notes.Length; ++j )
        {
            if (tileNotes[ntId].notes[j].played == tile.idTile)
            {
                continue;
            }

            // A note plays once the scroll passes its fraction of the period, counted from the
            // song loop the tile is in, so the notes within a tile sound in sequence.
            bool condition = tile.idTile - ntId + tileNotes[ntId].notes[j].time / notePeriod < activeHeight / 480;

            if(condition)
            {
                // The clip time passed on is the note duration scaled by speed / 4: at the base
                // speed of 4 it equals timelen, and at speed 8 a 0.5 s note gets 1 s.
                tileNotes[ntId].notes[j].played = tile.idTile;

                // Wraps the tone as LoadSound cached it.
                PlayClipAtPoint(sounds[(tileNotes[ntId].notes[j].tone + sounds.Length) % sounds.Length],
                    Vector3.zero, 
                    tileNotes[ntId].notes[j].track == firstTrack ? 1.0f : 0.8f, tileNotes[ntId].notes[j].duration * speed / 4);
            }
        }
    }

    

    /// <summary>
    /// Switches Update to its roll-back branch and remembers the tile so the red blink tile can be
    /// placed over it.
    /// </summary>
    public void OnMissTile(pt1_Tile tile)
    {
        state = pt1_GameState.return_to_tile;
        missTile = tile;
    }
}
