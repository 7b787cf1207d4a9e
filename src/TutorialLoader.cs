/*
 * Starts the tutorial that matches the player's saved input device: the gamepad tutorial for
 * Gamepad, the touch tutorial otherwise. The GameDataSystem is passed in through RegisterSystem,
 * which has to run before LoadTutorial.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;

public class TutorialLoader : MonoBehaviour, CBComponent<GameDataSystem>
{
    public Tutorial touchTutorial;
    public Tutorial gamepadTutorial;

    private GameDataSystem gameDataSystem;

    public void RegisterSystem(GameDataSystem System)
    {
        this.gameDataSystem = System;
    }

    [ExposeMethod]
    public void LoadTutorial()
    {
        InputDevice inputDevice = this.gameDataSystem.GetInputDevice();

        Tutorial tutorial = null;

        switch (inputDevice)
        {
            case InputDevice.Touch:
                tutorial = this.touchTutorial;
                break;

            case InputDevice.Gamepad:
                tutorial = this.gamepadTutorial;
                break;

            // Device values the switch does not name fall back to the touch tutorial.
            default:
                tutorial = this.touchTutorial;
                break;
        }

        // Nothing starts when the chosen tutorial field is unassigned.
        if (tutorial != null)
        {
            tutorial.StartTutorial();
        }
    }
}
