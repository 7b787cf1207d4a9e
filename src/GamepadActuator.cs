/*
 * Drives a gamepad's rumble motors for a timed burst through the gamepad system. RegisterSystem
 * supplies that system and clears the stored state, so it must come first. SetVibration sends the
 * chosen intensities at once and records the duration. UpdateVibration resends them while the
 * duration is positive and sends zeros after that.
 */
using UnityEngine;

public class GamepadActuator : Actuator, ZalveTec.Systems.CBComponent<GamePadSystem>
{
    private GamePadSystem gamePadSystem;

    public GamePadId Gamepad;
    public ZalveTec.Utils.LeftRight Motor;

    private float duration;
    float leftIntensity;
    float rightIntensity;

    public void RegisterSystem(GamePadSystem System)
    {
        this.gamePadSystem = System;

        duration = 0f;
        leftIntensity = 0f;
        rightIntensity = 0f;
    }

    public override void SetVibration(float intensity, float duration)
    {
        // Both channels are cleared first, so a Motor value with no case leaves both motors off.
        leftIntensity = 0f;
        rightIntensity = 0f;

        switch (Motor)
        {
            case ZalveTec.Utils.LeftRight.Left:
                leftIntensity = intensity;
                break;
            case ZalveTec.Utils.LeftRight.Right:
                rightIntensity = intensity;
                break;
            case ZalveTec.Utils.LeftRight.Both:
                leftIntensity = intensity;
                rightIntensity = intensity;
                break;

        }
        this.duration = duration;
        gamePadSystem.SetVibration(Gamepad, leftIntensity, rightIntensity);
    }

    public override void UpdateVibration()
    {
        if (duration > 0f)
        {
            gamePadSystem.SetVibration(Gamepad, leftIntensity, rightIntensity);
        }
        else
        {
            gamePadSystem.SetVibration(Gamepad, 0f, 0f);
        }

        // The duration keeps going below zero after it runs out, so every later call sends zeros
        // again.
        duration -= UnityEngine.Time.deltaTime;
    }
}
