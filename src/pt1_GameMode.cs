/// <summary>
/// Member order sets the integer values, 0 to 3.
/// </summary>
public enum pt1_GameMode
{
	classic,
	arcade,
	zen,
	relay
}
