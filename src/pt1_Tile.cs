/*
 * A tappable tile whose screen height comes from its idTile and pt1_Game.instance.activeHeight, so
 * all tiles scroll together as the game raises activeHeight. OnTap hands taps to the game. On each
 * frame a pressed tile asks the game to check its notes. Once below y -1200, an unpressed tile
 * reports a miss and a pressed tile is destroyed.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class pt1_Tile : MonoBehaviour
{
	public int idTile;
	public bool pressed;
	tk2dSprite sprite;
	tk2dUIItem item;
	public float pressPos;
	public bool firstTile;
	public bool delayTile;
	void Start ()
	{
		pressed = false;
		sprite = GetComponent<tk2dSprite> ();
		item = GetComponent<tk2dUIItem> ();
		pressPos = -1200f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = transform.localPosition;
		// For example, idTile 3 with activeHeight 1000 gives 1440 - 1000 + 240 - 960 = -280. z is
		// y divided by 1920, which keeps the depth in step with height.
		pos.y = idTile * 480f - pt1_Game.instance.activeHeight + 240 - 1920 * 0.5f;
		pos.z = pos.y / 1920f;
		if (pos.y < -1200f) {
			if (!pressed) {
				pt1_Game.instance.OnMissTile (this);
			} else {
				pt1_Game.instance.CheckNotesForTile (this);
				Destroy (gameObject);
			}
		} else {
			transform.localPosition = pos;
			if (pt1_Game.instance.state != pt1_GameState.play && pt1_Game.instance.state != pt1_GameState.init) {
				return;
			}
			if (pressed) {
				pt1_Game.instance.CheckNotesForTile (this);
			}
		}
	}

	public void OnTap ()
	{
		if (pt1_Game.instance.state != pt1_GameState.play && pt1_Game.instance.state != pt1_GameState.init)
			return;
		// A tile above the active one cannot be tapped yet.
		if (idTile > pt1_Game.instance.idActiveTile)
			return;
		if (pt1_Game.instance.state == pt1_GameState.init) {
			pt1_Game.instance.state = pt1_GameState.play;
			pt1_Game.instance.bottomPanel.SetActive (false);
		}
		pressed = true;
		pressPos = pt1_Game.instance.activeHeight;
		// Turning off input keeps a second tap from reaching the game.
		item.enabled = false;
		GetComponent<Collider> ().enabled = false;
		DOTween.To (() => sprite.color, x => sprite.color = x, Color.clear, 0.1f).OnComplete (
			() => {});
		if (firstTile || delayTile) {
			for (int c = 0; c < transform.childCount; c++) {
				Destroy (transform.GetChild (c).gameObject);
			}
		}
		pt1_Game.instance.OnTapTile (this);
	}

}
