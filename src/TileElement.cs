/*
 * Moves a generated tile down as the shared TileGenerator.instance.levelProgress grows, and
 * destroys the tile once it has passed below the view.
 */
using UnityEngine;

public class TileElement : MonoBehaviour
{
	public float initOff;
	int col;
	float height;

	// Use this for initialization
	void Start ()
	{
	
	}
	public void Init (float inHeight, float inOff, int inCol, int inRow)
	{
		initOff = inOff;
		col = inCol;
		height = inHeight;
		// Places the tile at once, before its first frame update.
		Update ();
	}

	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = new Vector3 (col * 270, initOff - TileGenerator.instance.levelProgress, 0);
		transform.position = pos;
		if (pos.y < -height) {
			// The mesh is a separate object, so it is destroyed along with the GameObject.
			Destroy (GetComponent<MeshFilter> ().mesh);
			Destroy (gameObject);
		}
	}
}
