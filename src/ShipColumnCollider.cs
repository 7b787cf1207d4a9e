/*
 * Holds a GameLogic reference and a list of columns that starts empty, and its trigger enter and
 * exit handlers have no body.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider2D))]
public class ShipColumnCollider : MonoBehaviour
{
    public List<Column> InColumns = new List<Column>();

    public GameLogic Logic;

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
    }
}
