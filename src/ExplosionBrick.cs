using ZalveTec.Utils;
using UnityEngine;
using System.Collections;

/// <summary>
/// Explodes when hit by another brick and despawns once the explosion
/// animation has finished.
/// </summary>
public class ExplosionBrick : ABrickStrategy
{
    public AnimationReference ExplosionAnimation;
    public Collider2D Collider;
    public Collider2D ExplosionCollider;

    public SFXGroup Impact;
    public SFXGroup Explosion;

    /// <summary>
    /// The brick collider is turned off once the blast collider is active, and the brick is removed
    /// only when the animation ends.
    /// </summary>
    public IEnumerator WaitForAnimation()
    {
        yield return new WaitForEndOfFrame();
        while (this.ExplosionAnimation.IsPlaying())
        {
            if (this.ExplosionCollider.gameObject.activeSelf)
            {
                this.Collider.enabled = false;
            }

            yield return false;
        }

        this.Brick.RemoveBrick();
        yield return true;
    }

    /// <summary>
    /// Cannot be pulled after being hit. A hit while the explosion plays changes nothing.
    /// </summary>
    public override void OnHitAsTarget(Brick otherBrick)
    {
        if (this.ExplosionAnimation.IsPlaying())
            return;
        this.Brick.HitFeedback();
        this.Brick.Strategy.IsPullable = false;
        this.Brick.ReportSuccessHit();
        this.ExplosionAnimation.Play();
        StartCoroutine(WaitForAnimation());
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {}

    public override void OnPause()
    {
        this.ExplosionAnimation.SetSpeed(0);
    }

    public override void OnResume()
    {
        this.ExplosionAnimation.SetSpeed(1);
    }
}
