/// <summary>
/// Kinds of platform error that a check can report.
/// </summary>
public enum PlatformErrorType
{
    MissingGamepad
}
