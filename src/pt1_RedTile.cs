/*
 * Blinks a red tile, then ends the round.
 */
using UnityEngine;

public class pt1_RedTile : MonoBehaviour {

    tk2dSprite sprite;
    float t;
    
    // Use this for initialization
	void Start () {
        sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
        // The counter advances 13 per second, so the alpha flips between 0 and 1 every 1/13 s for
        // about a second and then stays solid.
        t += Time.deltaTime*13;

        Color c = sprite.color;
        c.a = (t < 13) ? Mathf.FloorToInt(t) % 2 : 1;
        sprite.color = c;

        // Past 14, about 1.08 s, the round finishes and a restart menu opens; disabling the
        // component makes this happen only once.
        if (t > 14)
        {
            pt1_Game.instance.state = pt1_GameState.finish;
            enabled = false;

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
}
