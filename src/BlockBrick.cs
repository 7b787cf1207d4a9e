using UnityEngine;

/// <summary>
/// Brick that can only be broken by an explosion.
/// </summary>
public class BlockBrick : ABrickStrategy
{    
    public override void OnHitAsTarget(Brick otherBrick)
    {
        if (otherBrick.Strategy.Type == BrickType.Explosion)
        {
            this.Brick.DieFeedback();
            this.Brick.ReportSuccessHit();
            this.Brick.RemoveBrick();
        }
        else
        {
            this.Brick.HitFeedback();
            this.Brick.ReportFailureHit();
        }
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {}
}
