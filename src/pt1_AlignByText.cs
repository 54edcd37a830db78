using UnityEngine;
using TMPro;

/// <summary>
/// Keeps an icon just past the right end of its parent's centred text.
/// </summary>
public class pt1_AlignByText : MonoBehaviour
{
	public float offset = 40;

	public void Realign ()
	{
		TextMeshPro tm = transform.parent.GetComponent<TextMeshPro> ();
		Vector3 pos = transform.localPosition;
		pos.x = tm.preferredWidth * 0.5f + offset;
		transform.localPosition = pos;
	}
}
