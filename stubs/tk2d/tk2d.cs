// Stand-in for 2D Toolkit (tk2d): sprites with a colour and a size, UI items that a press fires,
// scrollable areas and layouts that keep their values. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public Vector3 size;

	public Bounds GetBounds () { return new Bounds (Vector3.zero, size); }
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition ();
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action<tk2dUIItem> OnDownUIItem;
	public Vector3 hitPosition;
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";

	/// <summary>A touch going down on the item at hit: only while it is enabled and active.</summary>
	public void Press (Vector3 hit)
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return;
		hitPosition = hit;
		if (OnDownUIItem != null)
			OnDownUIItem (this);
		if (sendMessageTarget != null && SendMessageOnDownMethodName != "")
			sendMessageTarget.SendMessage (SendMessageOnDownMethodName);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
	public float Value;
}

public class tk2dUILayout : MonoBehaviour
{
	public Vector3 boundsMin, boundsMax;

	public void SetBounds (Vector3 min, Vector3 max)
	{
		boundsMin = min;
		boundsMax = max;
	}
}
