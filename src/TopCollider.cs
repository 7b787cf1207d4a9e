/*
 * Handles bricks that cross the top trigger. Projectiles are disarmed on entry and reported as
 * hitting a border on exit. Other bricks cannot be destroyed while inside and become destroyable
 * again when they leave.
 */
using UnityEngine;

public class TopCollider : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Brick brick = other.gameObject.GetComponent<Brick>();

        if (brick != null)
        {
            if (brick.IsProjectile)
            {
                brick.Disarm();
            }
            else
            {
                brick.IsDestroyable = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Brick brick = other.gameObject.GetComponent<Brick>();

        if (brick != null)
        {
            if (brick.IsProjectile)
            {
                brick.Strategy.OnHitBorder(this.gameObject);
            }
            else
            {
                brick.IsDestroyable = true;
            }
        }
    }
}
