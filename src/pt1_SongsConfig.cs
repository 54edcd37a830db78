/*
 * Holds the game's fixed configuration: a song catalogue grouped by style, per-mode option values
 * with defaults, tournament entries and the shared sound clips. Awake does all the setup. It first
 * wipes PlayerPrefs when a stored marker differs and then builds the tables, so no other script
 * may query it before its Awake has run. Mode options are read through a saved column index per
 * mode, stored under sel plus the mode name, with a fallback to defaultOptions. The remaining
 * methods map each game mode to display text, a format kind and a numeric format string.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One playable track: a display name, a path to a .mid file, its style, a period and a transpose
/// amount, which defaults to -6 when omitted.
/// </summary>
public struct pt1_SongInfo
{
    public string name;
    public string filename;
    public int transpose;
    public pt1_SongStyle style;
    public float period;
    public pt1_SongInfo(string inName, string inFileName, pt1_SongStyle inStyle, float inPeriod, int inTranspose = -6)
    {
        name = inName;
        filename = inFileName;
        style = inStyle;
        period = inPeriod;
        transpose = inTranspose;
    }
}
public class pt1_SongsConfig : MonoBehaviour {

    public static pt1_SongsConfig instance;

    /// <summary>
    /// One row per game mode, indexed by the mode's enum value; each row holds three values, and
    /// the saved selection is a column index from 0 to 2.
    /// </summary>
    public int[][] modesOptions;
    /// <summary>
    /// Column used when no selection is saved, one per mode; e.g. defaultOptions[0] = 2 picks the
    /// third value of row 0.
    /// </summary>
    public int[] defaultOptions;
    
    /// <summary>
    /// Songs keyed by style, each list kept in the order of the AddSong calls.
    /// </summary>
    Dictionary<pt1_SongStyle, List<pt1_SongInfo>> mSongs;
    /// <summary>
    /// The settings menus play sndMenuClick on each click.
    /// </summary>
    public AudioClip sndMenuClick;
    public AudioClip sndTileMiss;
    public AudioClip sndVictory;
    public AudioClip sndTimeOut;

    void Awake() {        
        instance = this;

        // Any stored value other than this one, including the 0 read for a missing key on a first
        // run, deletes every saved preference and then stores the marker. Changing this number
        // therefore resets saved data once on each device.
        int restartVersion = 5;
        // Runs first in Awake, and Unity runs Awake before any Start, so reads such as the mute
        // lookup in pt1_SettingsMenu.Start see the wiped state.
        if (PlayerPrefs.GetInt("restartVersion") != restartVersion)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("restartVersion", restartVersion);
            PlayerPrefs.Save();
        }

        // For example, row 2 with saved column 2 yields 60.
        modesOptions = new int[][] { new int[] { 50, 100, 0 }, new int[] { 2, 4, 6 }, new int[] {15, 30, 60}, new int[] {4, 8, 16} };
        defaultOptions = new int[]{2, 1, 1, 1};

        // Three parallel arrays of eight entries each. Every tournirSongs value is a valid
        // position in the list that AddSong builds for the style at the same index, e.g. entry 2
        // pairs classic with 7, the eighth classic song added below, so reordering the AddSong
        // calls changes which song such a pair names.
        tournirStyles = new pt1_SongStyle[] { pt1_SongStyle.rock, pt1_SongStyle.classic, pt1_SongStyle.classic, pt1_SongStyle.kids, pt1_SongStyle.pop, pt1_SongStyle.kids, pt1_SongStyle.classic, pt1_SongStyle.classic };
        tournirSongs = new int[] { 0, 1, 7, 0, 0, 1, 2, 5 };
        tournirModes = new pt1_GameMode[] { pt1_GameMode.classic, pt1_GameMode.zen, pt1_GameMode.arcade, pt1_GameMode.relay, pt1_GameMode.classic, pt1_GameMode.zen, pt1_GameMode.arcade, pt1_GameMode.relay };

        // Positions within each style list come from the order of these calls.
        mSongs = new Dictionary<pt1_SongStyle, List<pt1_SongInfo>>();
        AddSong(new pt1_SongInfo("Popcorn","melodies/__Gershon_Kingsley-Popcorn.mid", pt1_SongStyle.classic, 240));
        AddSong(new pt1_SongInfo("Canon in d", "melodies/cannon.mid", pt1_SongStyle.classic, 480, -23));
        AddSong(new pt1_SongInfo("Momento Musical", "melodies/mm.mid", pt1_SongStyle.classic, 400, -23));
        AddSong(new pt1_SongInfo("Hungarian Dance", "melodies/hungdan5.mid", pt1_SongStyle.classic, 400, -23));
        AddSong(new pt1_SongInfo("Can Can","melodies/can_can.mid", pt1_SongStyle.classic, 400, -23));
        AddSong(new pt1_SongInfo("Waltz in A minor", "melodies/waltz - la minor.mid", pt1_SongStyle.classic, 400, -23));
        AddSong(new pt1_SongInfo("Willhelm Tell","melodies/cbillwilltel.mid", pt1_SongStyle.classic, 160, -23));
        AddSong(new pt1_SongInfo("To Elise","melodies/elise.mid", pt1_SongStyle.classic, 560, -23));
        AddSong(new pt1_SongInfo("Hungarian Rhapsody No. 2","melodies/91lizt_hung.mid", pt1_SongStyle.classic, 240, -23));
        AddSong(new pt1_SongInfo("Prelude C Major","melodies/bach_Prelude_C_Major_1.mid", pt1_SongStyle.classic, 240, -23));
        AddSong(new pt1_SongInfo("The Blue Danuber","melodies/BLUEDANU.MID", pt1_SongStyle.classic, 480, -23));
        AddSong(new pt1_SongInfo("Entertainer","melodies/entertainer.mid", pt1_SongStyle.classic, 240, -23));
        AddSong(new pt1_SongInfo("Dance of the Knights","melodies/knights.mid", pt1_SongStyle.classic, 320, -23));
        AddSong(new pt1_SongInfo("Lettre à France","melodies/lettre_a_france.mid", pt1_SongStyle.classic, 320, -23));
        AddSong(new pt1_SongInfo("Neapolitan Song","melodies/neapolitan.mid", pt1_SongStyle.classic, 320, -23));
        AddSong(new pt1_SongInfo("Serenade","melodies/schubert-Serenade.mid", pt1_SongStyle.classic, 320, -23));
        AddSong(new pt1_SongInfo("Winter","melodies/vivaldi-antonio-winter.mid", pt1_SongStyle.classic, 280, -23));
        AddSong(new pt1_SongInfo("Fugue in D Minor","melodies/fugue_id_d_minor.mid", pt1_SongStyle.classic, 240, -23));
        AddSong(new pt1_SongInfo("Swan Lake","melodies/swan_lake.mid", pt1_SongStyle.classic, 240, -23));
        AddSong(new pt1_SongInfo("June Barcarolle","melodies/ty_juni.mid", pt1_SongStyle.classic, 240, -23));

        AddSong(new pt1_SongInfo("Et Si Tu","melodies/__Joe_Dassin_et_si_tu.mid", pt1_SongStyle.pop, 480, -12));
        AddSong(new pt1_SongInfo("À toi","melodies/__Joe_Dassin_a_toi.mid", pt1_SongStyle.pop, 480, -12));
        AddSong(new pt1_SongInfo("L`Italiano", "melodies/__Toto - L`italiano.mid", pt1_SongStyle.pop, 240, -6));
        AddSong(new pt1_SongInfo("Mamma Maria","melodies/__Mamma_Maria_Ma_d_ML_2148.mid", pt1_SongStyle.pop, 480, -12));
        AddSong(new pt1_SongInfo("Daddy Cool", "melodies/__Boney_M_daddycool.mid", pt1_SongStyle.pop, 480, -12));
        AddSong(new pt1_SongInfo("Je Ne Regrette Rien", "melodies/__Edith_Piaf_Non__Je_Ne_Regrette_Rien.mid", pt1_SongStyle.pop, 480, -12));
        AddSong(new pt1_SongInfo("Nothings Gonna Change", "melodies/__nothings_gonna_change.mid", pt1_SongStyle.pop, 240, -6));
        AddSong(new pt1_SongInfo("Those Were the Days", "melodies/__Mary_Hopkins_-_Those_Were_the_Days.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Forever Young", "melodies/__alphaville-forever_young.mid", pt1_SongStyle.pop, 240, -23));
        AddSong(new pt1_SongInfo("Sweet Harmony", "melodies/__Beloved_Sweet-Harmony-1.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Rasputin", "melodies/__Boney_M_rasputin.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Felicità", "melodies/__ItalianALBANO_E_ROMINA_FELICITA.mid", pt1_SongStyle.pop, 240, -6));
        AddSong(new pt1_SongInfo("You Spin Me", "melodies/__you_spin_me.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Gimme Gimme", "melodies/__ABBA_-_Gimme_Gimme_Gimme.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("What Is Love", "melodies/__Movie_Themes_-_Night_At_The_Roxbury_-_What_Is_Love.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Mortal Kombat", "melodies/__Mortal Combat.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Hot Stuff", "melodies/__Donna_Summer_-_Hot_Stuff.mid", pt1_SongStyle.pop, 480, -6));
        AddSong(new pt1_SongInfo("Summer In the City", "melodies/summer_in_the_city.mid", pt1_SongStyle.pop, 320, -23));
		AddSong(new pt1_SongInfo("You My Heart", "melodies/You_my_heart.mid", pt1_SongStyle.pop, 480, -23));
		AddSong(new pt1_SongInfo("Venus", "melodies/Venus.mid", pt1_SongStyle.pop, 320, -11));

        AddSong(new pt1_SongInfo("Final Countdown", "melodies/__Europe_-_The_Final_Countdown.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("Rising Sun", "melodies/__house_of_the_rising_sun.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("Take On Me", "melodies/__Aha_-_Take_On_Me.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("Pretty Woman", "melodies/__Roy_Orbison_-_Pretty_Woman.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("One Way Ticket", "melodies/__One_Way_Ticket_To_The_Blues.mid", pt1_SongStyle.rock, 480, -9));
        AddSong(new pt1_SongInfo("Every Breath", "melodies/__The_Police_-_Every_Breath_You_Take.mid", pt1_SongStyle.rock, 480, -9));
        AddSong(new pt1_SongInfo("The Riddle", "melodies/__Gigi D'Agostino - The Riddle.mid", pt1_SongStyle.rock, 480, -18));
        AddSong(new pt1_SongInfo("Wild World", "melodies/__Cat_Stevens_-_Wild_World.mid", pt1_SongStyle.rock, 480, -6));
        AddSong(new pt1_SongInfo("Lady in Red", "melodies/__chris_de_burgh-lady_in_red.mid", pt1_SongStyle.rock, 480, -6));
        AddSong(new pt1_SongInfo("California Dreamin", "melodies/__Mamas_and_Papas_-_California_Dreamin'.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("Simon Says", "melodies/__1910_Fruitgum_Company_-_Simon_Says.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("Still Rock & Roll", "melodies/__Billy_Joel_-_It's_Still_Rock_and_Roll_to_Me.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("Got My Mind", "melodies/__GotMyMindSetOnYou.mid", pt1_SongStyle.rock, 572, -23));
        AddSong(new pt1_SongInfo("Money For Nothing", "melodies/__MoneyForNothing.mid", pt1_SongStyle.rock, 480, -12));
        AddSong(new pt1_SongInfo("People Are Strange", "melodies/__The_Doors_-_People_Are_Strange.mid", pt1_SongStyle.rock, 360, -6));
        AddSong(new pt1_SongInfo("Fade To Back", "melodies/Fade_to_back.mid", pt1_SongStyle.rock, 480, -23));
        AddSong(new pt1_SongInfo("Phantom of The Opera", "melodies/phantom.mid", pt1_SongStyle.rock, 320, -23));


        // No tournament entry uses the jazz style.
        AddSong(new pt1_SongInfo("Green Onion", "melodies/__greenonion.mid", pt1_SongStyle.jazz, 480, -6));
        AddSong(new pt1_SongInfo("I Feel Good", "melodies/__James_Brown_-_I_Got_You_(I_Feel_Good).mid", pt1_SongStyle.jazz, 480, -6));
        AddSong(new pt1_SongInfo("I Just Called", "melodies/__Stevie_Wonder_-_I_Just_Called_to_Say_I_Love_You.mid", pt1_SongStyle.jazz, 480, -12));
        AddSong(new pt1_SongInfo("Hit the Road", "melodies/__Ray_Charles_-_Hit_the_Road_Jack.mid", pt1_SongStyle.jazz, 480, -12));
        AddSong(new pt1_SongInfo("What'd I Say", "melodies/__Ray_Charles_-_What'd_I_Say.mid", pt1_SongStyle.jazz, 480, -12));
        AddSong(new pt1_SongInfo("12th Street Rag", "melodies/__12th_street_rag.mid", pt1_SongStyle.jazz, 480, -12));
        AddSong(new pt1_SongInfo("Maple Leaf Rag", "melodies/__maple_leaf_rag.mid", pt1_SongStyle.jazz, 480, -12));
        AddSong(new pt1_SongInfo("Sway", "melodies/__Sway.mid", pt1_SongStyle.jazz, 480, -6));

        AddSong (new pt1_SongInfo ("Jingle Bells", "melodies/jingbell.mid", pt1_SongStyle.kids, 864, -23));
		AddSong (new pt1_SongInfo ("Chicken Dance", "melodies/__SmallUtiDance.mid", pt1_SongStyle.kids, 720, -23));
		AddSong (new pt1_SongInfo ("The Blue Wagon", "melodies/__Coach.mid", pt1_SongStyle.kids, 320, -23));
		AddSong (new pt1_SongInfo ("Yankee Doodle", "melodies/YankeeDoodle.mid", pt1_SongStyle.kids, 720, -23));
		AddSong (new pt1_SongInfo ("American Potrol", "melodies/44_americanpatrolvln.mid", pt1_SongStyle.kids, 720, -23));
    }

    /// <summary>
    /// Looks up the style's list, creating and registering an empty one on first use, then appends.
    /// Songs of a style therefore keep their call order, and a duplicate is kept as a separate
    /// entry.
    /// </summary>
    void AddSong(pt1_SongInfo song) {
        List<pt1_SongInfo> songs = null;
        mSongs.TryGetValue(song.style, out songs);
        if (songs == null)
        {
            songs = new List<pt1_SongInfo>();
            mSongs.Add(song.style, songs);
        }
        songs.Add(song);
                
    }

    /// <summary>
    /// Never returns null: an unknown style gets a new empty list, which is stored in the
    /// dictionary. The list returned is the stored one, so a caller that changes it changes the
    /// catalogue.
    /// </summary>
    public List<pt1_SongInfo> GetSongsForStyle(pt1_SongStyle style) {
        List<pt1_SongInfo> songs = null;
        mSongs.TryGetValue(style, out songs);
        if (songs == null)
        {
            songs = new List<pt1_SongInfo>();
            mSongs.Add(style, songs);
        }
        return songs;
    }

    public int GetModeOption()
    {
        // Combines the current game's mode with its saved column. E.g. a mode whose enum value is
        // 1, with nothing saved, uses defaultOptions[1] = 1 and returns modesOptions[1][1] = 4.
        // The saved index must be 0 to 2 to stay within the row.
        return modesOptions[(int)pt1_Game.instance.mode][PlayerPrefs.GetInt("sel" + pt1_Game.instance.mode, GetDefaultOption(pt1_Game.instance.mode))];
    }

    public int GetSelectedOption(pt1_GameMode mode)
    {
        // Returns the saved column index, not the option value; GetModeOption turns the index into
        // a value.
        return PlayerPrefs.GetInt("sel" + mode, GetDefaultOption(mode));
    }
    public int GetDefaultOption(pt1_GameMode mode)
    {
        return defaultOptions[(int)mode];
    }

    public pt1_ModeFormat GetModeFormat(pt1_GameMode mode)
    {
        // Arcade and zen give i; every other mode, including classic and relay, gives f.
        if (mode == pt1_GameMode.arcade)
            return pt1_ModeFormat.i;
        if (mode == pt1_GameMode.zen)
            return pt1_ModeFormat.i;
        return pt1_ModeFormat.f;
    }

    public string GetModeFormatStr(pt1_GameMode mode)
    {
        // Standard .NET fixed-point specifiers: F1 renders 12.345 as 12.3 and F3 as 12.345; arcade
        // and zen get an empty string.
        if (mode == pt1_GameMode.classic)
            return "F1";
        if (mode == pt1_GameMode.relay)
            return "F3";
        return "";
    }

    public string GetModeMetrics(pt1_GameMode mode)
    {
        // Unit label per mode, looked up through LocalizationManager; an unlisted mode gets an
        // empty string.
        if (mode == pt1_GameMode.arcade)
            return LocalizationManager.GetText("tiles");
        if (mode == pt1_GameMode.classic)
            return LocalizationManager.GetText("sec");
        if (mode == pt1_GameMode.zen)
            return LocalizationManager.GetText("tiles");
        if (mode == pt1_GameMode.relay)
            return LocalizationManager.GetText("tiles/sec");
        return "";
    }

    public string GetScoresByMode(pt1_GameMode mode)
    {
        // Unlike the other mode texts, these headings are fixed strings and do not go through
        // LocalizationManager.
        if (mode == pt1_GameMode.classic)
            return "Standart Top Scores";
        if (mode == pt1_GameMode.arcade)
            return "Arcade Top Scores";
        if (mode == pt1_GameMode.zen)
            return "Zen Top Scores";
        if (mode == pt1_GameMode.relay)
            return "Relay Top Scores";
        return "";
    }

    public string GetModeName(pt1_GameMode mode)
    {
        // Same branch-per-mode pattern as GetModeMetrics, returning localized mode names.
        if (mode == pt1_GameMode.arcade)
            return LocalizationManager.GetText("Arcade");
        if (mode == pt1_GameMode.classic)
            return LocalizationManager.GetText("Classic");
        if (mode == pt1_GameMode.zen)
            return LocalizationManager.GetText("Zen");
        if (mode == pt1_GameMode.relay)
            return LocalizationManager.GetText("Relay");
        return "";
    }

    /// <summary>
    /// Awake assigns these arrays, replacing any values serialized on the component.
    /// </summary>
    public pt1_SongStyle[] tournirStyles;
    public int[] tournirSongs;
    public pt1_GameMode[] tournirModes;

}
