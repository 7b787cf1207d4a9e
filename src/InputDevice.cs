/// <summary>
/// Saved as its integer value, so new members go at the end.
/// </summary>
public enum InputDevice
{
    Touch,
    Gamepad
}
