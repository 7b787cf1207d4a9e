/*
 * Tells any brick entering this trigger that it hit a border, passing this object as that border.
 */
using UnityEngine;

public class SideCollider : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Brick brick = other.gameObject.GetComponent<Brick>();

        if (brick != null)
        {
            brick.Strategy.OnHitBorder(this.gameObject);
        }
    }
}
