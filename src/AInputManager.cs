/*
 * Abstract contract for an input scheme: setup, enabling and disabling, per-frame input and
 * state-machine updates, and callbacks for pulling and shooting a brick.
 */
using UnityEngine;

public abstract class AInputManager : MonoBehaviour {
    [ReadOnly]
    public bool SetupDone = false;

    public abstract bool IsInputEnabled();

    public abstract void Setup();

	public abstract void EnableInput();

	public abstract void DisableInput();

	public abstract void ProcessInput();

    public abstract void UpdateStateMachine();

    public abstract void OnPulledBrick();

    public abstract void OnShootBrick();
}
