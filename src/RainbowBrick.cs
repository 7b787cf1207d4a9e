using ZalveTec.Utils;
using UnityEngine;

/// <summary>
/// Brick that kills any Color brick it hits, and also gets destroyed by
/// any projectile brick.
/// </summary>
public class RainbowBrick : ABrickStrategy
{   
    public SFXGroup Impact;

    public override void OnHitAsTarget(Brick otherBrick)
    {
        this.Brick.DieFeedback();
        this.Brick.ReportSuccessHit();
        this.Brick.RemoveBrick();
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {
        this.Brick.ReportSuccessHit();
        this.Brick.RemoveBrick();
    }
}
