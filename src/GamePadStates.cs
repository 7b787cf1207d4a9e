/*
 * States for GamePadController's state machine: standing idles, movement drives the ship toward
 * TargetColumn, and action runs the queued DoAction. Each state reads and writes the controller's
 * shared fields.
 */
using ZalveTec.Extensions;
using ZalveTec.Utils;

public abstract class GamePadControllerBaseState : IState {
	protected GamePadController Controller;

	protected GamePadControllerBaseState(GamePadController controller) {
		this.Controller = controller;
	}

	public virtual void Enter() {
	}

	public virtual void Update() {
	}

	public virtual void Exit() {
	}

	/// <summary>
	/// Base states report themselves done at once.
	/// </summary>
	public virtual bool isDone() {
		return true;
	}
}

public class GamePadControllerStandingState : GamePadControllerBaseState {
	public GamePadControllerStandingState(GamePadController controller) : base(controller) {
	}
}

public class GamePadControllerMovementState : GamePadControllerBaseState {
	public GamePadControllerMovementState(GamePadController controller) : base(controller) {
	}

	public override void Enter() {
		this.Controller.Logic.ThrowGameEvent(GameEvent.ShipMovementStart);
	}

	/// <summary>
	/// The ship moves at the configured speed, slowing only to stop on the column in the last frame;
	/// other movement types are not set here.
	/// </summary>
	public override void Update() {
		if (this.Controller.TargetColumn != null) {
			GameLogic logic = this.Controller.Logic;

			float distance = this.Controller.TargetColumn.CachedTransform.position.x - logic.Ship.CachedTransform.position.x;

			if (logic.Config.ShipMovementType == MovementType.ConstantSpeed) {
				// Velocity is the remaining distance over one frame, capped at ShipMovementSpeed.
				// Distance 0.1 with deltaTime 0.02 asks for 5, which is kept if the speed is 8;
				// distance 3 asks for 150, which is clamped to 8.
				logic.Ship.Ridigbody.velocity = UnityEngine.Vector2.right * UnityEngine.Mathf.Clamp(distance / UnityEngine.Time.deltaTime, -logic.Config.ShipMovementSpeed, logic.Config.ShipMovementSpeed);
			}
		}
	}

	public override void Exit() {
		// On arrival the ship stops and snaps to the target's exact x, removing any gap left
		// within DistanceThreshold.
		this.Controller.Logic.Ship.Ridigbody.velocity = UnityEngine.Vector2.zero;

		if (this.Controller.TargetColumn != null) {
			this.Controller.Logic.Ship.CachedTransform.SetPositionX(this.Controller.TargetColumn.CachedTransform.position.x);
		}

		// Clearing both targets makes ReachedTarget true until new input picks a column, so the
		// machine rests in standing.
		this.Controller.ForcedTargetColumn = null;
		this.Controller.TargetColumn = null;

		this.Controller.Logic.ThrowGameEvent(GameEvent.ShipMovementEnd);
	}
}

public class GamePadControllerActionState : GamePadControllerBaseState {
	public GamePadControllerActionState(GamePadController controller) : base(controller) {
	}

	public override void Enter() {
		// The queued action runs once on entry and is reset to None on exit.
		this.Controller.Logic.ExecuteCommand(this.Controller.DoAction);
	}

	public override void Exit() {
		this.Controller.DoAction = GameLogicActions.None;
	}
}
