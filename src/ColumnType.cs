/// <summary>
/// Two column roles; Primary is zero, the default value.
/// </summary>
public enum ColumnType
{
    Primary,
    Secondary
}
