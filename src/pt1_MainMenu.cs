/*
 * Main menu panel that loads the language in Awake so that Start can translate every object. Hide
 * slides it off to the right over 0.2 s and deactivates it. Show snaps it back into place at once
 * and clears the game's tournament flag.
 */
using UnityEngine;
using DG.Tweening;

public class pt1_MainMenu : MonoBehaviour {
	public static pt1_MainMenu instance;

	Vector3 startPos;

    void Awake()
    {
        instance = this;

        LocalizationManager.LoadLanguageAuto();
    }

	void Start () {
		startPos = transform.localPosition;

		LocalizationManager.TranslateAllObjects ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Hide()
	{
		transform.localPosition = startPos;
		DOTween.To(()=>transform.localPosition, x=> 
		            transform.localPosition=x, new Vector3(1920*Camera.main.aspect, startPos.y, startPos.z), 0.2f).OnComplete (()=> {
			gameObject.SetActive(false);
		});
	}

	public void Show()
	{
        pt1_Game.instance.isTournir = false;

		transform.localPosition = startPos;

		gameObject.SetActive (true);
	}
}
