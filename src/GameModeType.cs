/// <summary>
/// Game modes; Default is zero, so an unset mode reads as Default.
/// </summary>
public enum GameModeType
{
    Default,
    TimeTrial,
    Survival
}
