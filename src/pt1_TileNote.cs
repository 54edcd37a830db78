using UnityEngine;

/// <summary>
/// In a default instance notes is null until it is assigned.
/// </summary>
public struct pt1_TileNote

{
	public pt1_Note[] notes;
}
