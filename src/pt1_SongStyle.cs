public enum pt1_SongStyle
{
	classic,
	pop,
	rock,
	jazz,
	kids
}
