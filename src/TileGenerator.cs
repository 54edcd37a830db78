/*
 * Builds an endless grid of quad tiles that scrolls downward. Update raises levelProgress by 1300
 * units per second and adds a row whenever the newest row is less than one view height ahead.
 * GenerateRow walks curCol across four columns, and GenerateSimpleTile reads curCol and lastGenY,
 * so it is meant to be called from that loop. Each TileElement reads the static instance to place
 * itself.
 */
using UnityEngine;

public class TileGenerator : MonoBehaviour
{
	int cols = 4;
	float lastGenY;
	float tileW;
	float tileH;
	float camH;
	public float levelProgress;
	public Material blackTileMaterial;
	int curCol, curRow;
	public static TileGenerator instance;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		tileW = 270;
		tileH = 480 * tileW / 270;
		// This is the view height that fits four tiles across: at aspect 0.5625 it is 1080 /
		// 0.5625 = 1920.
		camH = tileW * cols / Camera.main.aspect;
		Camera.main.transform.position = new Vector3 (tileW * 2, camH * 0.5f, -camH * 0.5f);
		lastGenY = 0;
		levelProgress = 0;
		curRow = 0;
		GenerateRow ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		levelProgress += Time.deltaTime * 1300;
		// For example, lastGenY 1920 and progress 100 leave 1820 < 1920, so a row is added and
		// lastGenY becomes 2400.
		if (lastGenY - levelProgress < camH) {
			GenerateRow ();
		}
	}

	public GameObject GenerateSimpleTile ()
	{
		GameObject go = new GameObject ("tile");
		MeshFilter mf = go.AddComponent<MeshFilter> ();
		Mesh mesh = mf.mesh;
		Vector3[] vertices = new Vector3[]{
			new Vector3 (0, 0, 0),
			new Vector3 (0, tileH, 0),
			new Vector3 (tileW, tileH, 0),
			new Vector3 (tileW, 0, 0)
		};
		mesh.vertices = vertices;
		// These are two triangles, 0-1-2 and 0-2-3, that make one tileW by tileH rectangle.
		int[] triangles = new int[]{ 0, 1, 2, 0, 2, 3 };
		mesh.triangles = triangles;
		Vector2[] uv = new Vector2[]{ new Vector2 (0, 0), new Vector2 (0, 1), new Vector2 (1, 1), new Vector2 (1, 0) };
		mesh.uv = uv;
		MeshRenderer mr = go.AddComponent<MeshRenderer> ();
		mr.material = blackTileMaterial;
		TileElement tile = go.AddComponent<TileElement> ();
		tile.Init (tileH, lastGenY, curCol, curRow);
		return go;
	}

	public void GenerateRow ()
	{
		for (curCol = 0; curCol < cols; curCol++) {
			GameObject go = GenerateSimpleTile ();
			go.transform.position = new Vector3 (curCol * tileW, lastGenY, 0);
		}
		lastGenY += tileH;
		curRow++;
	}
}
