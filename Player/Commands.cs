using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using TMPro;
using Soomla.Traceback;

/// <summary>
/// Turns a typed line into what the player's touch or the scene's button would do.
/// </summary>
public static class Commands
{
	public static void Run (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try {
			switch (w [0]) {
			case "wait":
				EngineHost.Step (Mathf.RoundToInt (float.Parse (w [1], CultureInfo.InvariantCulture) * 60));
				break;
			case "load":
				EngineHost.Dispatch (() => Application.LoadLevel (w [1]));
				break;
			case "press":
				tk2dUIItem item = Active ().Where (g => g.name == w [1]).Select (g => g.GetComponent<tk2dUIItem> ()).Where (i => i != null).ElementAt (w.Length > 2 ? int.Parse (w [2]) - 1 : 0);
				EngineHost.Dispatch (() => item.Press (item.transform.position));
				break;
			case "tile":
			case "white":
				pt1_Tile tile = UnityEngine.Object.FindObjectsOfType<pt1_Tile> ().Where (t => !t.pressed).OrderBy (t => t.idTile).First ();
				Vector3 p = tile.transform.localPosition;
				// The miss field reads the hit in the tiles' centred frame: one column beside the tile.
				float beside = p.x < 405 ? p.x + 270 : p.x - 270;
				tk2dUIItem target = w [0] == "tile" ? tile.GetComponent<tk2dUIItem> () : Find ("MissField").GetComponent<tk2dUIItem> ();
				EngineHost.Dispatch (() => target.Press (w [0] == "tile" ? p : new Vector3 (beside, p.y, 0)));
				break;
			case "drag":
				GameObject carousel = Find (w [1]);
				EngineHost.Dispatch (() => {
					carousel.SendMessage ("OnDown");
					carousel.transform.localPosition += new Vector3 (float.Parse (w [2], CultureInfo.InvariantCulture), 0, 0);
					carousel.SendMessage ("WakeUp");
				});
				break;
			case "show":
				Show ();
				break;
			case "integrations":
				Integrations ();
				break;
			default:
				GameObject go = Find (w [0]);
				EngineHost.Dispatch (() => go.SendMessage (w [1], w.Length > 2 ? Argument (w [2]) : null));
				break;
			}
		} catch (Exception e) {
			Debug.Log ("error: " + e.Message);
		}
	}

	static GameObject[] Active ()
	{
		return EngineHost.SceneObjects ().Where (g => g.activeInHierarchy).ToArray ();
	}

	/// <summary>The active object of that name, else a hidden one (a menu's own Show).</summary>
	static GameObject Find (string name)
	{
		GameObject go = Active ().FirstOrDefault (g => g.name == name) ?? EngineHost.SceneObjects ().FirstOrDefault (g => g.name == name);
		if (go == null)
			throw new ArgumentException ("no object " + name);
		return go;
	}

	static object Argument (string s)
	{
		int i;
		float f;
		if (int.TryParse (s, out i))
			return i;
		if (float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return s;
	}

	static string Path (Transform t)
	{
		return t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
	}

	/// <summary>What is on the screen: objects with a text, a sprite or a mesh, not in a menu parked off screen.</summary>
	static void Show ()
	{
		foreach (GameObject g in Active ()) {
			Transform root = g.transform;
			while (root.parent != null)
				root = root.parent;
			TMP_Text text = g.GetComponent<TMP_Text> ();
			if (Mathf.Abs (root.position.x) >= 1080 || Mathf.Abs (g.transform.position.x) >= 1080 || (text == null && g.GetComponent<tk2dSprite> () == null && g.GetComponent<MeshFilter> () == null))
				continue;
			Debug.Log (Path (g.transform) + " " + g.transform.position + (text != null ? " \"" + text.text + "\"" : ""));
		}
	}

	/// <summary>Each integration as the traceback SDK reads it, through its private static Instance.</summary>
	static void Integrations ()
	{
		foreach (Type type in typeof(NativeTracebackIntegration).Assembly.GetTypes ().Where (t => t.IsSubclassOf (typeof(NativeTracebackIntegration))).OrderBy (t => t.Name)) {
			NativeTracebackIntegration i = (NativeTracebackIntegration)type.GetProperty ("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue (null);
			Debug.Log (i.GetIntegrationName () + " | " + i.GetIntegrationDisplayName () + " | " + i.GetIntegrationVersion () + " | " + string.Join (", ", i.GetDependencies ()) + " | ios '" + i.GetiOSClassName () + "' | android '" + i.GetAndroidClassName () + "'");
		}
	}
}
