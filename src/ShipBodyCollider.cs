/*
 * Reports each trigger contact with the ship body to GameLogic as a hit, except objects on the
 * configured column layer, which are ignored.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class ShipBodyCollider : MonoBehaviour
{
    public GameLogic Logic;

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (!this.Logic.Config.ColumnLayer.Contains(otherCollider.gameObject.layer))
        {
            this.Logic.ShipGotHit(otherCollider.gameObject);
        }
    }
}
