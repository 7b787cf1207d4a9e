/// <summary>
/// Brick categories as plain sequential values, not flags, starting at None.
/// </summary>
public enum BrickType
{
    None,
    Rainbow,
    Color,
    ColorChanger,
    Explosion,
    Force,
    Block,
    Move,
    SlowMo,
    Invisible
}
