/// <summary>
/// Fixed: not present; New: found in this check; Ongoing: still present.
/// </summary>
public enum PlatformErrorState
{
    Fixed,
    New,
    Ongoing
}
