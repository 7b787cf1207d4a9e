/*
 * Holds a column's map index, type, raycast anchor, collider and left and right neighbours, and
 * caches its Transform on Awake.
 */
using ZalveTec.Extensions;
using UnityEngine;

[RequireComponent(typeof(Transform))]
public class Column : MonoBehaviour
{
    public int MapIndex;
    public ColumnType Type;
    public RaycastAnchor2D RaycastAnchor;
    public BoxCollider2D Collider;
    public Column RightNeighbour;
    public Column LeftNeighbour;
    [ReadOnly]
    public Transform CachedTransform;

    void Awake()
    {
        this.CachedTransform = this.gameObject.GetComponent<Transform>();
    }
}
