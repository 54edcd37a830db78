/*
 * A base for horizontal pagers that snap content to pages slideWidth wide at x = pos * slideWidth.
 * pos runs from 0 down to -(childCount - 1), and the page index is -pos. OnDown records where a
 * drag starts and WakeUp picks the target page. Update then damps toward that page and calls
 * OnChange once it settles, but only if the page changed.
 */
using UnityEngine;

public abstract class pt1_scrollContentStickH:MonoBehaviour
{
	public float slideWidth=600;
	bool stick;
	public int pos;
	float from;
	float snapBackVelocity;

	bool isChanged;

	protected virtual void Start ()
	{
		
	}

	protected virtual void Update ()
	{
		if (stick) {
			float res = Mathf.SmoothDamp (transform.localPosition.x, pos * slideWidth, ref snapBackVelocity, 
				               0.05f, Mathf.Infinity, Time.deltaTime);
			// When the speed drops below 1, the content snaps to its exact page and stops moving.
			if (Mathf.Abs (snapBackVelocity) < 1f) {
				res = pos * slideWidth;
				snapBackVelocity = 0;
				stick = false;
				if (isChanged) {
					OnChange ();
				}
				isChanged = false;
			}
			transform.localPosition = new Vector3 (res, transform.localPosition.y, 0);
		}
	} 

	void WakeUp ()
	{
		stick = true;
		// For example, with slideWidth 600 and from -600, pos is -1. Dragging more than 150 units
		// right moves it to 0.
		pos = Mathf.RoundToInt (from / slideWidth);
		if (transform.localPosition.x > from + 150) {
			pos++;
			if (pos > 0) {
				pos = 0;
			} else {
				isChanged = true;
			}
		} else if (transform.localPosition.x < from - 150) {
			pos--;
			// The clamp uses the current child count, so adding or removing children changes the
			// last page.
			if (pos < -(transform.childCount - 1)) {
				pos = -(transform.childCount - 1);
			} else {
				isChanged = true;
			}
		}
		snapBackVelocity = 0;
	}


	void OnDown ()
	{
		from = transform.localPosition.x;
	}

	public void SetPos (int newpos)
	{
		pos = newpos;
		transform.localPosition = new Vector3 (pos * slideWidth, transform.localPosition.y, 0);
	}
	public abstract void OnChange ();
}
