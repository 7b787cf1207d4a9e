using UnityEngine;

/// <summary>
/// Tuning values and layer masks read by GameLogic.
/// </summary>
public class GameConfig : MonoBehaviour {

	//Type of movement of pulled bricks on shooter
	[ReadOnly]
	public MovementType PulledBrickMovement = MovementType.ConstantSpeed;
	//Type of movement of the ship on vertical column
	[ReadOnly]
	public MovementType ShipMovementType = MovementType.ConstantSpeed;

	/// <summary>
	/// Distance between pulled brick and ship at or below which the brick counts as arrived.
	/// </summary>
	public float DistanceThreshold;

	public LayerMask UILayer;
    //setup according to layer settings
    public LayerMask BricksLayer;
    public LayerMask ColumnLayer;
    public LayerMask ShipMovementLayer;

	//The speed at which bricks travel when there is slowmotion
	public float SlowMoFallspeed;
	//The duration of the slowmotion
	public float SlowMoDuration;

	//The speed at which pulled Bricks travel to the ship
	public float PulledBrickMovementSpeed;

	//The time it takes to move the brick 
	public float PulledBrickMovementTime;

	//The speed of the ship
	public float ShipMovementSpeed;
	
	//The speed at the shot bricks travel
	public float ShootSpeed;

	//The allowed colors for the next shot brick
	[ReadOnly]
	public BrickColor AllowedColors;

	public Rocket RocketPrefab;
	public float RocketSpeed;
}
