/*
 * States for TouchController's state machine: standing idles, movement steers the ship toward
 * TargetColumn, and action runs the queued DoAction once.
 */
using UnityEngine;
using ZalveTec.Extensions;
using ZalveTec.Utils;

public abstract class TouchControllerBaseState : IState {
	protected TouchController Controller;

	protected TouchControllerBaseState(TouchController controller) {
		this.Controller = controller;
	}

	public virtual void Enter() {
	}

	public virtual void Update() {
	}

	public virtual void Exit() {
	}

	public virtual bool isDone() {
		return true;
	}
}

public class TouchControllerMovementState : TouchControllerBaseState {
	public TouchControllerMovementState(TouchController controller) : base(controller) {
	}

	public override void Enter() {
		this.Controller.Logic.ThrowGameEvent(GameEvent.ShipMovementStart);
	}

	/// <summary>
	/// The ship moves at the configured speed, slowing only to stop on the column in the last frame.
	/// </summary>
	public override void Update() {
		if (this.Controller.TargetColumn != null) {
			GameLogic logic = this.Controller.Logic;

			float distance = this.Controller.TargetColumn.CachedTransform.position.x - logic.Ship.CachedTransform.position.x;

			if (logic.Config.ShipMovementType == MovementType.ConstantSpeed) {
				// Per-frame velocity is the remaining distance over deltaTime, capped at plus or
				// minus ShipMovementSpeed. A gap of 0.2 at deltaTime 0.02 asks for 10, so a cap of
				// 8 applies.
				logic.Ship.Ridigbody.velocity = UnityEngine.Vector2.right * Mathf.Clamp(distance / Time.deltaTime, -logic.Config.ShipMovementSpeed, logic.Config.ShipMovementSpeed);
			}
		}
	}

	public override void Exit() {
		this.Controller.Logic.Ship.Ridigbody.velocity = UnityEngine.Vector2.zero;

		if (this.Controller.TargetColumn != null) {
			// Snapping to the column's x removes any gap left within DistanceThreshold.
			this.Controller.Logic.Ship.CachedTransform.SetPositionX(this.Controller.TargetColumn.CachedTransform.position.x);
		}

		// TargetColumn stays set, so ReachedTarget keeps measuring against it until a new touch
		// picks another column.
		this.Controller.Logic.ThrowGameEvent(GameEvent.ShipMovementEnd);
	}
}

public class TouchControllerStandingState : TouchControllerBaseState {
	public TouchControllerStandingState(TouchController controller) : base(controller) {
	}
}

public class TouchControllerActionState : TouchControllerBaseState {
	public TouchControllerActionState(TouchController controller) : base(controller) {
	}

	public override void Enter() {
		// DoAction is read once on entry and reset to None on exit, so each arrival fires at most
		// one action.
		this.Controller.Logic.ExecuteCommand(this.Controller.DoAction);
	}

	public override void Exit() {
		this.Controller.DoAction = GameLogicActions.None;
	}
}
