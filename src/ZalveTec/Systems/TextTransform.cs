namespace ZalveTec.Systems
{
    /// <summary>
    /// Case change of a localised text; None leaves it as written.
    /// </summary>
    public enum TextTransform
    {
        None,
        Lowercase,
        Uppercase
    }
}
