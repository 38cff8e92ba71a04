/*
 *  TK2D　Enum
 */

[System.Flags]
public enum tk2dTileFlags {
    None	= 0,
    /// <summary>
    /// The flags start at bit 24, so they can be OR-ed with smaller values.
    /// </summary>
    FlipX	= 0x1000000,	// x ^= width-1; flip across x/2
    FlipY	= 0x2000000,	// y ^= height-1; flip across y/2
    Rot90	= 0x4000000	// matrix = [0 1][1 0]; applied after flipping
}
