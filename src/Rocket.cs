/*
 * Fire marks the brick as a projectile and sends it straight up at the configured rocket speed. On
 * a projectile hit it plays the impact sound and stops. It then plays the explosion animation, and
 * a coroutine plays the explosion sound and deactivates the object once that animation ends.
 * Touching any border deactivates it at once, and being hit as a target does nothing.
 */
using ZalveTec.Utils;
using UnityEngine;
using System.Collections;

/// <summary>
/// Brick that, once fired, flies upwards as a projectile and explodes
/// on the first brick it hits.
/// </summary>
public class Rocket : ABrickStrategy
{
    public AnimationReference ExplosionAnimation;

    public SFXGroup Impact;
    public SFXGroup Explosion;

    public void Fire()
    {
        this.Brick.IsProjectile = true;
        this.Brick.Rigidbody.velocity = Vector2.up * this.Brick.Logic.Config.RocketSpeed;
        
    }

    public override void OnHitAsTarget(Brick otherBrick)
    {}

    public override void OnHitBorder(GameObject other)
    {
        this.gameObject.SetActive(false);
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {
        this.Brick.PlaySFX(this.Impact);
        this.Brick.Rigidbody.velocity = Vector2.zero;        
        this.ExplosionAnimation.Play();
        StartCoroutine(WaitForAnimation());
    }

    public IEnumerator WaitForAnimation()
    {
        yield return new WaitForEndOfFrame();
        this.Brick.PlaySFX(this.Explosion);
        while (this.ExplosionAnimation.IsPlaying())
        {
            yield return false;
        }

        this.gameObject.SetActive(false);
        yield return true;
    }
}
