/*
 * Tile flags stored in bits 24 to 26, which can be combined.
 */
using System;

[Flags]
public enum tk2dTileFlags
{
	None = 0x00,
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26
}
