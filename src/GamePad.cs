/// <summary>
/// Gamepad identifiers for axes, buttons, button states and pads.
/// </summary>
public enum GamePadAxisId
{
    VerticalLeft,
    VerticalRight,
    HorizontalLeft,
    HorizontalRight,
    TriggerLeft,
    TriggerRight
}

public enum GamePadButtonId
{
    A,
    B,
    Back,
    Guide,
    LeftShoulder,
    LeftStick,
    RightShoulder,
    RightStick,
    Start,
    X,
    Y,
    DPadLeft,
    DPadRight,
    DPadUp,
    DPadDown,
    /// <summary>
    /// Stick directions are listed as buttons too, alongside the D-pad.
    /// </summary>
    LeftStickLeft,
    LeftStickRight,
    LeftStickUp,
    LeftStickDown,
    RightStickLeft,
    RightStickRight,
    RightStickUp,
    RightStickDown
}

public enum GamePadButtonState
{
    Up,
    Down,
    Pressed
}

public enum GamePadId
{
    One,
    Two,
    Three,
    Four,
    /// <summary>
    /// After the four numbered pads come entries that name no fixed pad.
    /// </summary>
    Any,
    LastConnected,
    None
}
