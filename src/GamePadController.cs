/*
 * Drives the ship from a gamepad. A marker slides along the columns under stick or D-pad input,
 * the column it points at becomes the target, and a fire button queues a shoot-or-pull action.
 * ProcessInput picks the target and the action each frame. A three-state machine built in
 * EnableInput moves the ship until ReachedTarget holds and then runs the queued action.
 * TargetColumn, ForcedTargetColumn and DoAction are shared with the GamePadController states.
 */
using UnityEngine;

using ZalveTec.Extensions;
using ZalveTec.Systems;
using ZalveTec.Utils;

public class GamePadController : AInputManager, CBComponent<HotspotSystem>, CBComponent<GamePadSystem> {
	public GameLogic Logic;

	public GamePadId GamePad;

	public GamePadMarker Marker;

	public float StickTreshold;

	[ReadOnly]
	public Column TargetColumn;
	[ReadOnly]
	public Column ForcedTargetColumn;
	[ReadOnly]
	public GameLogicActions DoAction;
	[ReadOnly]
	public bool BrickLoaded = false;

	public float MarkerAcceleration;
	public float MarkerMinSpeed;
	public float MarkerMaxSpeed;

	/// <summary>
	/// Horizontal input from the last ProcessInput call; its sign picks the ship side used for the
	/// column lookup and reveals direction changes.
	/// </summary>
	private float previousMovement = 0;

	private HotspotSystem hotspotSystem;
	private GamePadSystem gamePadSystem;

	private bool inputEnabled = false;

	private StateMachine stateMachine;

    public override bool IsInputEnabled() {
        return this.inputEnabled;
    }

    public override void Setup() {
        this.SetupDone = true;
    }

	public void RegisterSystem(HotspotSystem System) {
		this.hotspotSystem = System;
	}

	public void RegisterSystem(GamePadSystem System) {
		this.gamePadSystem = System;
		// Registering the pad system also turns on this controller's pad.
		this.gamePadSystem.EnableGamePad(this.GamePad);
	}

	public override void EnableInput() {
		this.inputEnabled = true;

		// Each enable builds a fresh state machine, so UpdateStateMachine needs EnableInput to
		// have run at least once.
		this.BuildStateMachine();

		this.Marker.Rigidbody.velocity = Vector2.zero;
	}

	public override void DisableInput() {
		this.inputEnabled = false;

		this.Marker.Rigidbody.velocity = Vector2.zero;
	}

	public override void ProcessInput() {
		Column closestInputColumn = null;
		// While moving, the column overlapping the ship's leading side anchor is the first
		// candidate target; after no movement there is none.
		if (this.previousMovement > 0) {
			closestInputColumn = Pick.ByOverlap<Column>(this.Logic.Config.ColumnLayer, this.Logic.Ship.RightSideAnchor.position);
		} else if (this.previousMovement < 0) {
			closestInputColumn = Pick.ByOverlap<Column>(this.Logic.Config.ColumnLayer, this.Logic.Ship.LeftSideAnchor.position);
		}

		// A forced target is dropped once the ship stands in it.
		if (this.ForcedTargetColumn != null && this.Logic.ShipColumn == this.ForcedTargetColumn) {
			this.ForcedTargetColumn = null;
		}

		//Horizontal
		float movement = this.gamePadSystem.GetAxis(this.GamePad, GamePadAxisId.HorizontalLeft);
		if (movement.Equal(0)) {
			// A value that Equal treats as zero is set to exactly 0 so the != 0 tests below agree
			// with it; the D-pad then gives full steps of -1 or 1.
			movement = 0;
			if (this.gamePadSystem.GetButton(GamePad, GamePadButtonId.DPadLeft)) {
				movement = -1;
			} else if (this.gamePadSystem.GetButton(GamePad, GamePadButtonId.DPadRight)) {
				movement = 1;
			}
		}

		// Easing the stick back counts as releasing it: previous 0.8 and now 0.5 gives 0.5 < 0.8,
		// so the marker stops instead of speeding up.
		bool isDecelerating = this.previousMovement != 0 && Mathf.Abs(movement) < Mathf.Abs(this.previousMovement);

		if (movement != 0 && !isDecelerating) {
			float markerCurrentPower = Mathf.Abs(this.Marker.Rigidbody.velocity.x);
			// Unity's Mathf.Sign(0) returns 1, so the zero check is what catches a rightward start
			// from rest. A start or a reversal puts the marker on the ship's column and forces the
			// neighbour in the new direction as the target.
			if (Mathf.Sign(movement) != Mathf.Sign(this.previousMovement) || this.previousMovement.Equal(0)) {
				//start from ship position
				this.ForcedTargetColumn = this.Logic.ShipColumn.RightNeighbour;
				if (Mathf.Sign(movement) == -1) {
					this.ForcedTargetColumn = this.Logic.ShipColumn.LeftNeighbour;
				}

				this.Marker.CachedTransform.position = this.Logic.ShipColumn.CachedTransform.position;
				markerCurrentPower = 0;
			}

			// Speed never starts below MarkerMinSpeed, so a fresh press moves the marker at once.
			if (markerCurrentPower < this.MarkerMinSpeed) {
				markerCurrentPower = this.MarkerMinSpeed;
			}

			markerCurrentPower = Math.IncrementTowards(markerCurrentPower, this.MarkerMaxSpeed, this.MarkerAcceleration);
			markerCurrentPower = markerCurrentPower * Mathf.Sign(movement);

			//Accelerate in one direction
			this.Marker.Rigidbody.velocity = Vector2.right * markerCurrentPower;

			//get new target column, if changed
			closestInputColumn = Pick.ByOverlap<Column>(this.Logic.Config.ColumnLayer, this.Marker.CachedTransform.position.ToVector2());
		} else {
			this.Marker.Rigidbody.velocity = Vector2.zero;

			// When input stops, a pending forced target snaps the marker onto it, so a short tap
			// still moves the target one column from the ship.
			if (this.ForcedTargetColumn != null) {
				closestInputColumn = this.ForcedTargetColumn;
				this.Marker.CachedTransform.position = this.ForcedTargetColumn.CachedTransform.position;
			}
		}

		this.previousMovement = movement;

		// A failed column lookup keeps the previous target instead of clearing it.
		if (closestInputColumn != null) {
			this.TargetColumn = closestInputColumn;
		}

		//Vertical
		bool fire = this.gamePadSystem.GetButtonDown(this.GamePad, GamePadButtonId.RightShoulder) || this.gamePadSystem.GetButtonDown(this.GamePad, GamePadButtonId.A);
		if (fire) {
			this.DoAction = GameLogicActions.ShootOrPull;

			// If the ship already stands on the target, the action runs now; otherwise DoAction
			// waits for the action state to run it on arrival.
			if (this.ReachedTarget()) {
				Logic.ExecuteCommand(this.DoAction);
				this.DoAction = GameLogicActions.None;
			}
		}
	}

	private void BuildStateMachine() {

		this.stateMachine = new StateMachine();

		// States

		int standingState = this.stateMachine.AddState(new GamePadControllerStandingState(this));
		int movementState = this.stateMachine.AddState(new GamePadControllerMovementState(this));
		int actionState = this.stateMachine.AddState(new GamePadControllerActionState(this));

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

	/// <summary>
	/// With no target the distance is 0, so the ship counts as arrived. For example, threshold
	/// 0.05, target x 2.0 and ship x 1.97 give 0.03, which is within it.
	/// </summary>
	private bool ReachedTarget() {
		float distanceFromTarget = 0;
		if (this.TargetColumn != null) {
			distanceFromTarget = this.TargetColumn.CachedTransform.position.x - this.Logic.Ship.CachedTransform.position.x;
		}

		return Mathf.Abs(distanceFromTarget).SmallerEqual(this.Logic.Config.DistanceThreshold);
	}

	public override void UpdateStateMachine() {
		this.stateMachine.Update();
	}

    /// <summary>
    /// Pulling or shooting a brick sets or clears BrickLoaded and deactivates the layout's
    /// secondary columns.
    /// </summary>
    public override void OnPulledBrick() {
        this.BrickLoaded = true;
        this.Logic.Layout.DeactivateSecondaryColumns();
    }

    public override void OnShootBrick() {
        this.BrickLoaded = false;
        this.Logic.Layout.DeactivateSecondaryColumns();
    }
}
