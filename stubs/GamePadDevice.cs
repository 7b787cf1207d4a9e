// Stand-in for the gamepad device (not a real driver): pads the host connects, sets sticks and buttons on; keeps the motor levels it was sent.

/// <summary>
/// Four pads, index 0 to 3, each with six axes (two sticks, two triggers) and up to 32 buttons,
/// numbered as the caller numbers them. All pads start disconnected and at rest.
/// </summary>
public static class GamePadDevice
{
    class Pad
    {
        public bool Connected;
        public float[] Axes = new float[6];
        public int Buttons;
        public float LeftMotor;
        public float RightMotor;
    }

    static Pad[] pads = { new Pad(), new Pad(), new Pad(), new Pad() };

    /* Host side */

    public static void Connect(int index)
    {
        pads[index].Connected = true;
    }

    /// <summary>
    /// The pad is unplugged: sticks centred, buttons up, motors off.
    /// </summary>
    public static void Disconnect(int index)
    {
        pads[index] = new Pad();
    }

    public static void SetAxis(int index, int axis, float value)
    {
        pads[index].Axes[axis] = value;
    }

    public static void SetButton(int index, int button, bool pressed)
    {
        if (pressed)
        {
            pads[index].Buttons |= 1 << button;
        }
        else
        {
            pads[index].Buttons &= ~(1 << button);
        }
    }

    public static float GetLeftMotor(int index)
    {
        return pads[index].LeftMotor;
    }

    public static float GetRightMotor(int index)
    {
        return pads[index].RightMotor;
    }

    /* Game side */

    public static bool IsConnected(int index)
    {
        return pads[index].Connected;
    }

    public static float GetAxis(int index, int axis)
    {
        return pads[index].Axes[axis];
    }

    /// <summary>
    /// One bit per button, set while it is held.
    /// </summary>
    public static int GetButtons(int index)
    {
        return pads[index].Buttons;
    }

    public static void SetVibration(int index, float left, float right)
    {
        pads[index].LeftMotor = left;
        pads[index].RightMotor = right;
    }
}
