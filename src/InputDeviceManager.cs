/*
 * Lets a UI action choose the input device: ActivateInput writes Input into the game data and
 * saves it at once.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;

public class InputDeviceManager : MonoBehaviour, CBComponent<GameDataSystem> {

	public InputDevice Input;

	private GameDataSystem gameDataSystem;

	public void RegisterSystem(GameDataSystem System) {
		this.gameDataSystem = System;
	}
	[ExposeMethod]
	public void ActivateInput() {
		this.gameDataSystem.SetInputDevice(this.Input);
		this.gameDataSystem.Save();
	}
}
