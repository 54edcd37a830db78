using System.Collections.Generic;

/// <summary>
/// Orders notes by time, so PrepareNotes can bucket them in one pass.
/// </summary>
public class pt1_sortNote : IComparer<pt1_Note>
{
	public int Compare (pt1_Note a, pt1_Note b)
	{
		return a.time.CompareTo (b.time);
	}
}
