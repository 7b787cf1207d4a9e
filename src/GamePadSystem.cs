using System;
using ZalveTec.Systems;

/// <summary>
/// Reads the four pads of the gamepad device once a frame. Only pads turned on by EnableGamePad
/// give input; connection and rumble work for every pad.
/// </summary>
public class GamePadSystem : CBSystem
{
    const int PadCount = 4;

    private bool[] enabledPads = new bool[PadCount];
    private bool[] connected = new bool[PadCount];
    private int lastConnected = -1;

    /// <summary>
    /// One bit per GamePadButtonId, read this frame and the frame before.
    /// </summary>
    private int[] buttons = new int[PadCount];
    private int[] previousButtons = new int[PadCount];

    /// <summary>
    /// Any and LastConnected turn on all four pads, since the pad they stand for can change.
    /// </summary>
    public void EnableGamePad(GamePadId pad)
    {
        for (int i = 0; i < PadCount; i++)
        {
            if ((int)pad == i || pad == GamePadId.Any || pad == GamePadId.LastConnected)
            {
                enabledPads[i] = true;
            }
        }
    }

    public override void UpdateSystem(float dt)
    {
        for (int i = 0; i < PadCount; i++)
        {
            bool isConnected = GamePadDevice.IsConnected(i);
            if (isConnected && !connected[i])
            {
                lastConnected = i;
            }
            connected[i] = isConnected;

            previousButtons[i] = buttons[i];
            buttons[i] = enabledPads[i] ? GamePadDevice.GetButtons(i) : 0;
        }
    }

    public bool IsConnected(int index)
    {
        return GamePadDevice.IsConnected(index);
    }

    public float GetAxis(GamePadId pad, GamePadAxisId axis)
    {
        int i = Index(pad);
        return (i >= 0 && enabledPads[i]) ? GamePadDevice.GetAxis(i, (int)axis) : 0.0f;
    }

    public bool GetButton(GamePadId pad, GamePadButtonId button)
    {
        return IsPressed(buttons, Index(pad), button);
    }

    /// <summary>
    /// True only in the frame the button went down: pressed now, not in the frame before.
    /// </summary>
    public bool GetButtonDown(GamePadId pad, GamePadButtonId button)
    {
        int i = Index(pad);
        return IsPressed(buttons, i, button) && !IsPressed(previousButtons, i, button);
    }

    /// <summary>
    /// Sets the left and right motor levels, 0 to 1.
    /// </summary>
    public void SetVibration(GamePadId pad, float left, float right)
    {
        int i = Index(pad);
        if (i >= 0)
        {
            GamePadDevice.SetVibration(i, left, right);
        }
    }

    /// <summary>
    /// The pad index an id stands for, -1 for none; Any is the first connected pad.
    /// </summary>
    private int Index(GamePadId pad)
    {
        switch (pad)
        {
            case GamePadId.Any:
                return Array.IndexOf(connected, true);
            case GamePadId.LastConnected:
                return lastConnected;
            case GamePadId.None:
                return -1;
            default:
                return (int)pad;
        }
    }

    private static bool IsPressed(int[] states, int i, GamePadButtonId button)
    {
        return i >= 0 && (states[i] & (1 << (int)button)) != 0;
    }
}
