using UnityEngine;

public class scaleFull2d:MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Sets the layout bounds to a 2 by 2 box centred on the object.
		GetComponent<tk2dUILayout> ().SetBounds (new Vector3 (-1, -1, 0), new Vector3 (1, 1, 0));
	}

}
