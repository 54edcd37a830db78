/// <summary>
/// Tiles accept taps only in init and play, and the first tap moves init to play.
/// </summary>
public enum pt1_GameState
{
	init,
	play,
	return_to_tile,
	blink_tile,
	blink_time,
	finish
}
