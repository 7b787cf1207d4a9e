/// <summary>
/// Actions the game logic can take; None, at zero, is the default.
/// </summary>
public enum GameLogicActions
{
	None,
	SelectBrick,
	ShootOrPull,
	Shoot,
	Pull,
	FireRocket
}
