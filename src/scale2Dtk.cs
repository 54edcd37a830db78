/*
 * Scales a tk2d sprite to fit the screen, treating the screen as 1920 units high and 1920 * aspect
 * wide. The full mode can also undo the scale on the sprite's children. The half mode fits half
 * the width.
 */
using UnityEngine;

public class scale2Dtk : MonoBehaviour
{
	public bool fitSprite = true;

	public bool fitSpriteFullscreen;
	public bool fitSpriteFullscreenUnscaleChildren = true;
	public bool fitSpriteHalfFullscreen;
	public bool fitCollider;
	// Use this for initialization
	public void Start ()
	{
		if (fitSpriteFullscreen) {
			tk2dSprite spriteToScale = GetComponent<tk2dSprite> ();
			if (spriteToScale != null) {
				// For example, bounds of 1080 by 1920 at aspect 0.5625 give a scale of 1 by 1.
				transform.localScale = new Vector3 (1920 * Camera.main.aspect / spriteToScale.CurrentSprite.GetBounds ().size.x
				, 1920 / spriteToScale.CurrentSprite.GetBounds ().size.y
				, 1);
				if (fitSpriteFullscreenUnscaleChildren) {
					foreach (Transform tr in transform) {
						// Each child's scale is set to the inverse of the parent's scale, so any
						// earlier child scale is replaced.
						tr.localScale = new Vector3 (1f / transform.localScale.x
						, 1f / transform.localScale.y
						, 1f / transform.localScale.z);
					}
				}
			}
		}
		// If both modes are set, this one runs second and its scale wins.
		if (fitSpriteHalfFullscreen) {
			tk2dSprite spriteToScale = GetComponent<tk2dSprite> ();
			if (spriteToScale != null) {
				transform.localScale = new Vector3 (1920 * Camera.main.aspect * 0.5f / spriteToScale.CurrentSprite.GetBounds ().size.x
				, 1920 / spriteToScale.CurrentSprite.GetBounds ().size.y
				, 1);
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
