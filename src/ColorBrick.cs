/*
 * Settles a color brick's fate when it is hit: a same-colored ColorBrick projectile, a rainbow or
 * an explosion kills it with a success; any other brick type, or a mismatched color, gives hit
 * feedback and a failure. As a projectile it reports a success and removes itself on any contact.
 */
using ZalveTec.Utils;
using UnityEngine;

/// <summary>
/// Can only be destroyed by another Brick of equal color, a Rainbow brick
/// or an explosion.
/// </summary>
public class ColorBrick : ABrickStrategy
{
    public BrickColor Color;

    public SFXGroup ImpactMismatch;
    public SFXGroup ImpactMatch;

    public override void OnHitAsTarget(Brick otherBrick)
    {   
        if (otherBrick.Strategy.Type == BrickType.Color || otherBrick.Strategy.Type == BrickType.ColorChanger)
        {
            ColorBrick cb = otherBrick.Strategy as ColorBrick;
            // A Color-typed brick whose strategy is not a ColorBrick has no effect at all.
            if (cb != null)
            {
                if (cb.Color == this.Color)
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
        }
        else if (otherBrick.Strategy.Type == BrickType.Rainbow)
        {
            this.Brick.DieFeedback();
            this.Brick.ReportSuccessHit();
            this.Brick.RemoveBrick();
        }
        else if (otherBrick.Strategy.Type == BrickType.Explosion)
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
    {
        this.Brick.ReportSuccessHit();
        this.Brick.RemoveBrick();
    }
}
