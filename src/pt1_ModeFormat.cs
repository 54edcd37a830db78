/// <summary>
/// A field of this type defaults to i, the first member.
/// </summary>
public enum pt1_ModeFormat
{
	i,
	f
}
