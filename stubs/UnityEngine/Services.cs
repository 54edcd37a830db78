// Stand-in for Unity's services (UnityEngine): time, logging, saved prefs, resources, audio (a
// device: each sound is printed), the camera, the application, the Social sign-in and
// leaderboard service (a local player), and the mesh and collider components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float fixedFrame = 1f / 60f;
		/// <summary>
		/// These are plain writable fields here, so nothing advances them unless set. In Unity,
		/// deltaTime and timeSinceLevelLoad are read-only and advanced by the engine.
		/// </summary>
		public static float deltaTime;
		public static float timeSinceLevelLoad;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Typed like Unity's: a key answers only the getter of the type it was set with.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string file { get { return Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object> ();
					if (File.Exists (file))
						foreach (string[] p in File.ReadAllLines (file).Select (l => l.Split ('\t'))) {
							if (p [0] == "i")
								prefs [p [1]] = int.Parse (p [2], CultureInfo.InvariantCulture);
							else if (p [0] == "f")
								prefs [p [1]] = float.Parse (p [2], CultureInfo.InvariantCulture);
							else
								prefs [p [1]] = p [2];
						}
				}
				return prefs;
			}
		}

		static T Get<T> (string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue (key, out v) && v is T ? (T)v : defaultValue;
		}

		static void Set (string key, object value)
		{
			// Every set rewrites the whole file at once. Unity's PlayerPrefs keeps changes in
			// memory until Save or quitting.
			Prefs [key] = value;
			Save ();
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }

		public static void DeleteAll ()
		{
			Prefs.Clear ();
			Save ();
		}

		public static void Save ()
		{
			File.WriteAllLines (file, Prefs.Select (p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>The file under Resources/ whose name is the path plus one extension, else null.</summary>
		public static Object Load (string path) { return Load (path, null); }

		/// <summary>
		/// With a type given, this creates a blank instance of that type, so Load&lt;TextAsset&gt;
		/// gets no text. Unity instead returns the file's contents.
		/// </summary>
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof(T)); }

		static Object Load (string path, Type type)
		{
			string full = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName (full);
			string found = Directory.Exists (dir) ? Directory.GetFiles (dir).FirstOrDefault (f => Path.GetFileNameWithoutExtension (f) == Path.GetFileName (full)) : null;
			if (found == null)
				return null;
			string ext = Path.GetExtension (found).ToLowerInvariant ();
			Object asset;
			if (type == null && (ext == ".json" || ext == ".txt"))
				asset = new TextAsset { text = File.ReadAllText (found) };
			else if (type == null && (ext == ".mp3" || ext == ".wav"))
				asset = new AudioClip ();
			else
				asset = (Object)Activator.CreateInstance (type ?? typeof(Object));
			asset.name = Path.GetFileName (full);
			return asset;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play () { Sound (clip, volume); }

		/// <summary>
		/// The position is ignored here. Unity plays the clip from a temporary object placed at
		/// that point.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1f) { Sound (clip, volume); }

		static void Sound (AudioClip clip, float volume)
		{
			Debug.Log ("sound " + clip.name + " volume " + (volume * AudioListener.volume).ToString ("0.##", CultureInfo.InvariantCulture));
		}
	}

	/// <summary>A portrait screen, 1080 by 1920.</summary>
	public class Camera : Behaviour
	{
		public float aspect = 1080f / 1920f;

		/// <summary>
		/// This takes the first camera found, without Unity's check for an enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (); } }
	}

	public enum SystemLanguage
	{
		ChineseSimplified, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown
	}

	public static class Application
	{
		static readonly Dictionary<string, SystemLanguage> isoLanguages = new Dictionary<string, SystemLanguage> {
			{ "zh", SystemLanguage.ChineseSimplified }, { "en", SystemLanguage.English }, { "fr", SystemLanguage.French },
			{ "de", SystemLanguage.German }, { "it", SystemLanguage.Italian }, { "ja", SystemLanguage.Japanese },
			{ "ko", SystemLanguage.Korean }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian },
			{ "es", SystemLanguage.Spanish }
		};

		/// <summary>Follows the process's culture.</summary>
		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage lang;
				return isoLanguages.TryGetValue (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out lang) ? lang : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel (string name) { EngineHost.LoadLevel (name); }

		public static void OpenURL (string url) { Debug.Log ("open " + url); }
	}

	/// <summary>The sign-in and leaderboard service: a local player who is always signed in.</summary>
	public static class Social
	{
		public class LocalUser
		{
			public void Authenticate (Action<bool> callback)
			{
				callback (true);
			}
		}

		public static LocalUser localUser = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("leaderboard " + board + " score " + score);
			callback (true);
		}
	}

	public class Material : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
	}

	public class MeshFilter : Component
	{
		Mesh meshInstance;

		public Mesh mesh { get { return meshInstance ?? (meshInstance = new Mesh ()); } }
	}

	public class MeshRenderer : Behaviour
	{
		public Material material;
	}

	public class Collider : Behaviour
	{
	}
}
