/*
 * Slides a small per-mode options panel in from the left, shows the icon and option row for the
 * given game mode, and places a selector over the saved choice. Show reads that choice from
 * pt1_SongsConfig, and SetSelectorPos writes it back to PlayerPrefs.
 */
using UnityEngine;
using DG.Tweening;

public class pt1_SmallSettingsMenu : MonoBehaviour
{


    public static pt1_SmallSettingsMenu instance;
    Vector3 startPos;
    public GameObject[] iconStyle;
    public GameObject[] selectorMenu;
    public GameObject selector;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        startPos = transform.localPosition;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(pt1_GameMode mode)
    {
        foreach (GameObject go in iconStyle)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in selectorMenu)
        {
            go.SetActive(false);
        }
        // Both arrays are indexed by the mode's enum value, so each needs an entry for every mode.
        iconStyle[(int)mode].SetActive(true);
        selectorMenu[(int)mode].SetActive(true);
        SetSelectorPos(mode, pt1_SongsConfig.instance.GetSelectedOption(mode));
        gameObject.SetActive(true);
        LocalizationManager.TranslateAllObjects();
        transform.localPosition = new Vector3(-1920 * Camera.main.aspect, startPos.y, startPos.z);
        DOTween.To(() => transform.localPosition, x => transform.localPosition = x, new Vector3(0f, startPos.y, startPos.z), 0.2f).OnComplete(delegate() {
            gameObject.SetActive(true);
        });
    }
    public void Hide()
    {
        transform.localPosition = new Vector3(0f, startPos.y, startPos.z);
        DOTween.To(() => transform.localPosition, x => transform.localPosition = x, new Vector3(-1920 * Camera.main.aspect, startPos.y, startPos.z), 0.2f).OnComplete(delegate() {
            gameObject.SetActive(false);
        });
    }

    public void SetSelectorPos(pt1_GameMode mode, int index)
    {
        Vector3 pos = selector.transform.localPosition;
        // Indexes 0, 1 and 2 give x values of -320, 0 and 320.
        pos.x = (index - 1) * 320;
        selector.transform.localPosition = pos;
        // The key is sel plus the enum name, e.g. selzen, which is the same key pt1_SongsConfig
        // reads; nothing here calls PlayerPrefs.Save.
        PlayerPrefs.SetInt("sel" + mode, index);
    }

    public void SetOption(string name, int value)
    {
        // Writes under the given key as is, without saving.
        PlayerPrefs.SetInt(name, value);
    }
}
