/*
 * Drives a settings panel that slides in from the left. It toggles a global audio mute kept in
 * PlayerPrefs and switches between a main panel and a language list inside one tk2d scrollable
 * area. Awake publishes the static instance, and Start records the resting position and hides the
 * object, so Show must come after Start. UpdateTextStates is the shared refresh: every action that
 * changes mute or language ends by calling it, so the label, its font, the listener volume and the
 * scroll length stay in step. The language buttons rely on PlayButtonDown having stored the scroll
 * content position at press time, so that a drag is not taken as a tap.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class pt1_SettingsMenu : MonoBehaviour {


    /// <summary>
    /// Set in Awake; each Awake overwrites it, so the last copy to wake is the one other scripts
    /// reach.
    /// </summary>
    public static pt1_SettingsMenu instance = null;
    /// <summary>
    /// Resting local position captured in Start; Show and Hide keep its y and z and animate only x.
    /// </summary>
    Vector3 startPos;
    /// <summary>
    /// Static, so the mute state is shared without a menu reference and outlives scene loads. Start
    /// loads it from the PlayerPrefs key isMute, where any stored value other than 1, including the
    /// 0 read for a missing key, means sound on.
    /// </summary>
    public static bool isMute;

    public TextMeshPro tmMute;
    public GameObject panelMain;
    public GameObject panelLang;
    public tk2dUIScrollableArea scrollArea;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        // Captured before the SetActive(false) below, and Start runs once, so later slides never
        // change the resting position.
        startPos = transform.localPosition;
        isMute = PlayerPrefs.GetInt("isMute") == 1;
        UpdateTextStates();
        // The menu starts hidden; Show reactivates it.
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void SwitchMute()
    {
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
        isMute = !isMute;
        // Stored as 1 or 0 and saved at once, so the choice survives a restart and matches the
        // read in Start.
        PlayerPrefs.SetInt("isMute", isMute ? 1 : 0);
        PlayerPrefs.Save();
        UpdateTextStates();       
    }

    public void UpdateTextStates()
    {
        tmMute.font = LocalizationManager.GetCurrentFont();  
        tmMute.text = isMute ? LocalizationManager.GetText("Off") : LocalizationManager.GetText("On");
        // Muting acts on the global AudioListener, so every source goes silent, including the
        // click clips these methods play.
        AudioListener.volume = isMute ? 0 : 1;
        // Each child of the main panel adds 190 to the scroll length, e.g. 6 children give 1140;
        // LangClick uses the same rule for the language list, and this call restores the main
        // panel's length.
        scrollArea.ContentLength = panelMain.transform.childCount * 190;
    }

    /// <summary>
    /// Scroll content position taken when a button is pressed; the language handlers compare
    /// against it on release.
    /// </summary>
    Vector3 playPos;
    public void PlayButtonDown()
    {
        // Looked up by name on every press, so the scroll area needs a child named Content.
        playPos = scrollArea.transform.FindChild("Content").localPosition;
    }

    public void LangClick()
    {
        panelMain.SetActive(false);
        panelLang.SetActive(true);
        // Clears every marker first so that only the current language ends up marked; each child
        // of panelLang is expected to have a child named Selected.
        foreach (Transform tr in panelLang.transform)
        {
            tr.FindChild("Selected").gameObject.SetActive(false);
        }
        // Language rows are found by name, so a row must be named exactly as
        // LocalizationManager.currentLanguage; with no match, no row is marked and the method
        // carries on.
        Transform trCurLang = panelLang.transform.FindChild(LocalizationManager.currentLanguage);
        if (trCurLang != null)
        {
            GameObject selected = trCurLang.FindChild("Selected").gameObject;
            TextMeshPro tm = selected.GetComponent<TextMeshPro>();
            tm.text = LocalizationManager.GetText("Selected");
            selected.SetActive(true);
        }
        
       
        // Resizes the scroll area for the language list with the same 190-per-child rule.
        scrollArea.ContentLength = panelLang.transform.childCount * 190;
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        UpdateTextStates();
        // Parks the menu off screen to the left by a distance scaled with the camera aspect, e.g.
        // aspect 0.5625 gives x = -1080, then tweens x to 0 over 0.2 seconds.
        transform.localPosition = new Vector3(-1920 * Camera.main.aspect, startPos.y, startPos.z);
        DOTween.To(() => transform.localPosition, x => transform.localPosition = x, new Vector3(0f, startPos.y, startPos.z), 0.2f).OnComplete(delegate() {
        });
    }
    public void Hide()
    {
        // Starts from x = 0 whatever the current x and tweens to the same off-screen x that Show
        // uses; the object is deactivated only when the tween completes.
        transform.localPosition = new Vector3(0f, startPos.y, startPos.z);
        DOTween.To(() => transform.localPosition, x => transform.localPosition = x, new Vector3(-1920 * Camera.main.aspect, startPos.y, startPos.z), 0.2f).OnComplete(delegate() {
            gameObject.SetActive(false);
        });
    }
    //lang 
    public void SelectRussianLang()
    {
        // Ignores the release if the content has moved more than 100 units since PlayButtonDown,
        // so scrolling the list does not pick a language. Every Select method below repeats this
        // guard and body with a different language name.
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        // The language is loaded before TranslateAllObjects and UpdateTextStates, so the
        // retranslation and the mute label's font and text use the new strings.
        LocalizationManager.LoadLang("Russian");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectEnglishLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("English");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectFrenchLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("French");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectGermanLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("German");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectChinaLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("Chinese Simplified");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectJapanLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("Japanese");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectKoreanLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("Korean");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectItalianLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("Italian");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectPortugalLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("Portuguese (Portugal)");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }
    public void SelectSpanishLang()
    {
        if ((scrollArea.transform.FindChild("Content").localPosition - playPos).magnitude > 100f)
            return;
        LocalizationManager.LoadLang("Spanish");
        panelMain.SetActive(true);
        panelLang.SetActive(false);
        LocalizationManager.TranslateAllObjects();
        UpdateTextStates();
        AudioSource.PlayClipAtPoint(pt1_SongsConfig.instance.sndMenuClick, Vector3.zero);
    }

    //!!! don't change
    public void Review()
    {
        // Review and Rate both open the same address through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravolio.PianoTiles");
    }
    //!!! don't change
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravolio.PianoTiles");
    }    

}
