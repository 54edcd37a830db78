using UnityEngine;


/// <summary>
/// A value type: changing played on a copy leaves the array element unchanged.
/// </summary>
public struct pt1_Note

{
	public int time;
	public int tone;
	public int track;
	public float duration;
	public int played;
	
}
