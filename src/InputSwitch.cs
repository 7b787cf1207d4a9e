/*
 * Hides its GameObject when the stored input device differs from ActiveWhileInputIs. The check
 * runs once, on registration, and never reactivates the object.
 */
using UnityEngine;
using ZalveTec.Systems;

public class InputSwitch : MonoBehaviour, CBComponent<GameDataSystem> {
	public InputDevice ActiveWhileInputIs;

	private GameDataSystem gameDataSystem;

	public void RegisterSystem(GameDataSystem System) {
		this.gameDataSystem = System;

		this.Check();
	}

	private void Check() {
		InputDevice current = this.gameDataSystem.GetInputDevice();

		//Disable if the two don't match from the start
		if (current != this.ActiveWhileInputIs) {
			this.gameObject.SetActive(false);
		}
	}
}
