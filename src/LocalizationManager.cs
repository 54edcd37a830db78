using System.Collections.Generic;
using UnityEngine;
using LitJson;
using TMPro;

/// <summary>
/// Texts and fonts of the ten languages. Resources/Languages/&lt;name&gt;.json maps each English key
/// to its text; labels are found by their object's name.
/// </summary>
public class LocalizationManager
{
	static readonly string[] languages = { "English", "Russian", "French", "German", "Chinese Simplified", "Japanese", "Korean", "Italian", "Portuguese (Portugal)", "Spanish" };

	public static string currentLanguage;
	static Dictionary<string, string> texts = new Dictionary<string, string> ();

	/// <summary>
	/// The saved choice, else the system language, else English.
	/// </summary>
	public static void LoadLanguageAuto ()
	{
		string lang = PlayerPrefs.GetString ("language", "");
		if (lang == "") {
			lang = "English";
			foreach (string l in languages) {
				// "Chinese Simplified" matches ChineseSimplified, "Portuguese (Portugal)" Portuguese.
				if (l.Replace (" ", "").StartsWith (Application.systemLanguage.ToString ())) {
					lang = l;
				}
			}
		}
		LoadLang (lang);
	}

	public static void LoadLang (string name)
	{
		TextAsset text = Resources.Load ("Languages/" + name) as TextAsset;
		texts = JsonMapper.ToObject<Dictionary<string, string>> (text.text);
		currentLanguage = name;
		PlayerPrefs.SetString ("language", name);
		PlayerPrefs.Save ();
	}

	public static string GetText (string key)
	{
		string text;
		return texts.TryGetValue (key, out text) ? text : key;
	}

	public static TMP_FontAsset GetCurrentFont ()
	{
		LangType type = currentLanguage == "Chinese Simplified" ? LangType.china : currentLanguage == "Japanese" ? LangType.japan : currentLanguage == "Korean" ? LangType.korean : LangType.normal;
		return Resources.Load<TMP_FontAsset> ("Fonts/" + type);
	}

	public static void TranslateAllObjects ()
	{
		foreach (TextMeshPro tm in Object.FindObjectsOfType<TextMeshPro> ()) {
			if (texts.ContainsKey (tm.gameObject.name)) {
				tm.font = GetCurrentFont ();
				tm.text = texts [tm.gameObject.name];
			}
		}
	}
}
