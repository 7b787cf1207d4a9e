/*
 * Drives the ship from touch or pointer input. While the pointer is pressed, the column under it
 * becomes TargetColumn, and on release a shoot-or-pull action is queued. A standing, moving and
 * acting state machine moves the ship until ReachedTarget holds and then runs DoAction. Input over
 * UI colliders is ignored.
 */
using UnityEngine;
using ZalveTec.Extensions;
using ZalveTec.Systems;
using ZalveTec.Utils;
using ZalveTec.uSCL;

public class TouchController : AInputManager {
	public GameLogic Logic;

	[ReadOnly]
	public Column TargetColumn;
	[ReadOnly]
	public GameLogicActions DoAction;
	[ReadOnly]
	public int state;

	public PickingConfig UIPickingConfig;
	public PickingConfig ColumnPickingConfig;

	private bool inputEnabled = false;

	private StateMachine stateMachine;

    public override bool IsInputEnabled() {
        return this.inputEnabled;
    }

    public override void Setup() {
        this.SetupDone = true;
    }

	public override void EnableInput() {
		this.inputEnabled = true;

		// A fresh state machine is built on every enable, so UpdateStateMachine needs EnableInput
		// to have run first.
		this.BuildStateMachine();
		CBInput.Update();
	}

	public override void DisableInput() {
		this.inputEnabled = false;
	}

	public override void ProcessInput() {
		//Get all columns that overlap with touch position
		Collider2D ui = Pick.ByMode<Collider2D>(this.UIPickingConfig);
		// A hit on a UI collider blocks column picking and firing for this frame.
		if (ui == null) {
			if (CBInput.GetButton(0)) {
				Column touchColumn = Pick.ByMode<Column>(this.ColumnPickingConfig);
				// Dragging keeps retargeting, and a press outside any column keeps the old target.
				if (touchColumn != null) {
					this.TargetColumn = touchColumn;
				}
			}

			if (CBInput.GetButtonUp(0)) {
				this.DoAction = GameLogicActions.ShootOrPull;

				// Fires at once when the ship already sits on the target; otherwise the action
				// state runs DoAction on arrival.
				if (this.ReachedTarget()) {
					this.Logic.ExecuteCommand(this.DoAction);
					this.DoAction = GameLogicActions.None;
				}
			}
		}
	}

	public override void UpdateStateMachine() {
		this.stateMachine.Update();
		this.state = this.stateMachine.GetCurrentState();
	}

	private bool ReachedTarget() {
		float distanceFromTarget = 0;
		if (this.TargetColumn != null) {
			distanceFromTarget = this.TargetColumn.CachedTransform.position.x - this.Logic.Ship.CachedTransform.position.x;
		}

		// No target counts as arrived. For example, threshold 0.05 with target x 3.0 and ship x
		// 2.96 gives 0.04, so the ship has arrived.
		return Mathf.Abs(distanceFromTarget).SmallerEqual(this.Logic.Config.DistanceThreshold);
	}

	private void BuildStateMachine() {

		this.stateMachine = new StateMachine();

		// States

		int standingState = this.stateMachine.AddState(new TouchControllerStandingState(this));
		int movementState = this.stateMachine.AddState(new TouchControllerMovementState(this));
		int actionState = this.stateMachine.AddState(new TouchControllerActionState(this));

		// Conditions
		IExpression shipIsMoving = new DelegateCondition(delegate () {
			return !this.ReachedTarget();
		}, true);

		IExpression reachedTarget = new DelegateCondition(delegate () {
			return this.ReachedTarget();
		}, true);

		IExpression alwaysTrue = new DelegateCondition(delegate ()
			{ return true; }
		, true);

		// instances of conditions
		int shipIsMovingInstance = this.stateMachine.AddCondition(shipIsMoving);
		int reachedTargetInstance = this.stateMachine.AddCondition(reachedTarget);
		int alwaysTrueInstance = this.stateMachine.AddCondition(alwaysTrue);

		// Transitions
		this.stateMachine.AddConditionTransition(standingState, movementState, shipIsMovingInstance);
		this.stateMachine.AddConditionTransition(movementState, actionState, reachedTargetInstance);
		this.stateMachine.AddConditionTransition(actionState, standingState, alwaysTrueInstance);

		this.stateMachine.SetInitialState(standingState);

		//start
		this.stateMachine.Start();
	}

	[ExposeMethod]
	public void FireRocket() {
		// Exposed for UI actions; it only forwards the call to the game logic.
		this.Logic.LoadRocket();
	}

    public override void OnPulledBrick() {
        // Unlike the gamepad controller, this keeps no loaded flag; it only deactivates the
        // secondary columns.
        this.Logic.Layout.DeactivateSecondaryColumns();
    }

    public override void OnShootBrick() {
        this.Logic.Layout.DeactivateSecondaryColumns();
    }
}
