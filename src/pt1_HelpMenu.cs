/*
 * Slides a help panel in from the left over 0.2 s with DOTween, and slides it back out before
 * deactivating it. Start records the resting position and hides the panel. The off-screen offset,
 * 1920 times the camera aspect, scales with screen width.
 */
using UnityEngine;
using DG.Tweening;

public class pt1_HelpMenu : MonoBehaviour {
    public static pt1_HelpMenu instance;

	Vector3 startPos;

    void Awake()
    {
        instance = this;
    }

	void Start () {
		startPos = transform.localPosition;

		gameObject.SetActive (false);
	}

	public void Show()
	{
		gameObject.SetActive (true);
		LocalizationManager.TranslateAllObjects ();

		transform.localPosition = new Vector3(-1920*Camera.main.aspect, startPos.y, startPos.z);
		DOTween.To(()=>transform.localPosition, x=> 
			transform.localPosition=x, new Vector3(0, startPos.y, startPos.z), 0.2f).OnComplete (()=> {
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
