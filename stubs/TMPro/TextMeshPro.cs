// Stand-in for TextMeshPro (TMPro): texts that keep their string and font, with a layout width of
// a fixed 50 units a character (no glyphs are drawn).
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : Object
	{
	}

	public class TMP_TextInfo
	{
	}

	public class TMP_Text : MonoBehaviour
	{
		public string text = "";
		public TMP_FontAsset font;

		public float preferredWidth { get { return text.Length * 50f; } }

		public TMP_TextInfo GetTextInfo (string s) { return new TMP_TextInfo (); }
	}

	public class TextMeshPro : TMP_Text
	{
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
