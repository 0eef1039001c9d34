/// <summary>
/// Each flag is a single bit (24, 25, 26), so flags combine with OR.
/// </summary>
[System.Flags]
public enum tk2dTileFlags : int
{
    None = 0,
    FlipX = 16777216,
    FlipY = 33554432,
    Rot90 = 67108864
}
