/*
 * Adds a horizontal speed of Speed times Direction to the fall. That component flips when the
 * brick touches a non-projectile brick or a side collider. Any hit as a target destroys the brick.
 */
using UnityEngine;

/// <summary>
/// Brick that moves horizontally. This is achieved by setting
/// a change of direction on collision and vertical screen borders
/// </summary>
public class MoveBrick : ABrickStrategy
{
    public float Direction;
    public float Speed;

    private void ChangeDirection()
    {
        this.Direction *= -1;

        // Both the stored default and the live velocity flip, so DeactivateSlowMotion keeps the
        // new heading; Abs keeps the magnitude, e.g. Direction 1 to -1 turns x 3 into -3.
        this.Brick.DefaultVelocity.x = this.Direction * Mathf.Abs(this.Brick.DefaultVelocity.x);
        Vector2 v = this.Brick.Rigidbody.velocity;
        v.x = this.Direction * Mathf.Abs(v.x);

        this.Brick.Rigidbody.velocity = v;
    }

    public override void Initialize(Vector2 fallspeed)
	{
        base.Initialize(fallspeed);
        this.Brick.DefaultVelocity.x = this.Speed * this.Direction;
        this.Brick.CurrentVelocity.x = this.Speed * this.Direction;
	}

    public override void OnHitAsTarget(Brick otherBrick)
    {
        this.Brick.DieFeedback();
        this.Brick.ReportSuccessHit();
        this.Brick.RemoveBrick();
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {}

    public override void OnHit(Brick otherBrick)
    {
        this.ChangeDirection();
    }

    public override void OnHitBorder(GameObject other)
    {
        if (other.GetComponent<SideCollider>() != null)
            this.ChangeDirection();
    }
}
