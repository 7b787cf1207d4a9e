/// <summary>
/// Game moments, from ship movement through brick shots, hits and destruction.
/// </summary>
public enum GameEvent
{
    ShipMovementStart,
    ShipMovementEnd,
    PullBrick,
    LoadBrick,
    ShootBrick,
    ShipHit,
    SuccessfulHit,
    FailedHit,
    BrickOutOfLevel,
    BrickDestroyed
}
