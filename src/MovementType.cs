public enum MovementType
{
    /// <summary>
    /// The velocity is the remaining distance times the configured speed.
    /// </summary>
    ConstantSpeed
}
