/// <summary>
/// The six faces of a block.
/// </summary>
public enum Direction { north, east, south, west, up, down };
