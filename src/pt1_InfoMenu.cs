/*
 * Shows a localized message panel for a game mode, using the same slide in from the left as the
 * help panel. Show sets the font and text, hides every style icon except the one for the mode,
 * then slides the panel in over 0.2 s. Hide slides it out and deactivates it when the tween
 * completes, and Start stores the resting position and starts hidden.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class pt1_InfoMenu : MonoBehaviour {
    public static pt1_InfoMenu instance;

	Vector3 startPos;

    public GameObject[] iconStyle;
    public TextMeshProUGUI tmInfo;

    void Awake()
    {
        instance = this;
    }

	void Start () {
		startPos = transform.localPosition;

		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(pt1_GameMode mode, string text)
	{
        tmInfo.font = LocalizationManager.GetCurrentFont();
        tmInfo.text = LocalizationManager.GetText(text);
        foreach (GameObject obj in iconStyle)
        {
            obj.SetActive(false);
        }
        // The icons are indexed by the mode's enum value, so iconStyle needs an entry for each
        // mode passed in.
        iconStyle[(int)mode].SetActive(true);

		gameObject.SetActive (true);
		LocalizationManager.TranslateAllObjects ();

		transform.localPosition = new Vector3(-1920*Camera.main.aspect, startPos.y, startPos.z);
		DOTween.To(()=>transform.localPosition, x=> 
			transform.localPosition=x, new Vector3(0, startPos.y, startPos.z), 0.2f).OnComplete (()=> {
				gameObject.SetActive(true);
			});
	}

	public void Hide()
	{
		transform.localPosition = new Vector3(0, startPos.y, startPos.z);
		DOTween.To(()=>transform.localPosition, x=> 
			transform.localPosition=x, new Vector3(-1920*Camera.main.aspect, startPos.y, startPos.z), 0.2f).OnComplete (()=> {
				gameObject.SetActive(false);
			});
	}
}
