/*
 * Sends each destroyable brick entering this trigger to OnHitAsTarget, with AssociatedBrick as the
 * hitter.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
    public Brick AssociatedBrick;

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        Brick otherBrick = otherCollider.gameObject.GetComponent<Brick>();
        if (otherBrick != null && otherBrick.IsDestroyable)
        {
            otherBrick.Strategy.OnHitAsTarget(this.AssociatedBrick);
        }
    }
}
