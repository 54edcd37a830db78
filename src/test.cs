using UnityEngine;

public class test:MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Loads the Main scene as soon as this object starts.
		Application.LoadLevel ("Main");

	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Unity calls this only on objects with a collider.
	/// </summary>
	void OnMouseDown ()
	{
		Debug.Log ("Clicked");
	}
}
