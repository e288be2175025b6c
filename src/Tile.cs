/// <summary>
/// A tile of the block texture atlas, by column and row.
/// </summary>
public struct Tile { public int x; public int y; }
