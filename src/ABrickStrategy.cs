using UnityEngine;

/// <summary>
/// Brick's Component. All Brick strategies will inherit from this class;
/// </summary>
[RequireComponent(typeof(Brick))]
public abstract class ABrickStrategy : MonoBehaviour
{
    [ReadOnly]
    public Brick Brick;
    public BrickType Type;
    public bool IsPullable;
    public float ForceResistance = 0;

    public abstract void OnHitAsTarget(Brick otherBrick);
    public abstract void OnHitAsProjectile(Brick otherBrick);

    /// <summary>
    /// Both default and current velocity start as copies of the fall speed, so changing one never
    /// changes the other.
    /// </summary>
    public virtual void Initialize(Vector2 fallspeed)
    {
        this.Brick.DefaultVelocity = fallspeed.Clone();
        this.Brick.CurrentVelocity = fallspeed.Clone();
    }

    public virtual void OnHit(Brick otherBrick)
	{}

    /// <summary>
    /// Default border behaviour: report the brick as lost and remove it; at the bottom collider,
    /// which does both itself, nothing more.
    /// </summary>
    public virtual void OnHitBorder(GameObject other)
    {
        if (other.GetComponent<BottomCollider>() != null)
            return;
        this.Brick.ReportOutOfLevel();
        this.Brick.RemoveBrick();   
    }

    void Awake()
    {
        this.Brick = this.gameObject.GetComponent<Brick>();
    }

    public virtual void OnPause()
    {}

    public virtual void OnResume()
    {}
}
