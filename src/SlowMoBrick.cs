/*
 * Any hit as a target kills and removes this brick with a success; projectile hits do nothing.
 */
using UnityEngine;

public class SlowMoBrick : ABrickStrategy
{
    public override void OnHitAsTarget(Brick otherBrick)
    {
        this.Brick.DieFeedback();
        this.Brick.ReportSuccessHit();
        this.Brick.RemoveBrick();
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {}
}
