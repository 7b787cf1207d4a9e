using ZalveTec.Utils;
using UnityEngine;

/// <summary>
/// Brick that has a force. When the brick gets hit, the Force level
/// will decrease by one. When the force level reaches zero, the brick
/// gets removed.
/// </summary>
public class ForceBrick : ABrickStrategy
{
    public int Force;
    public AnimationReference Force1Animation;
    public AnimationReference Force2Animation;
    public AnimationReference Force3Animation;
    public AnimationReference Force4Animation;

    void Start()
    {
        this.SetAnimation();
    }

    /// <summary>
    /// Levels above four or below one keep the last animation shown.
    /// </summary>
    private void SetAnimation()
    {
        switch(this.Force)
        {
            case 4:
                this.Force4Animation.Play();
                break;
            case 3:
                this.Force3Animation.Play();
                break;
            case 2:
                this.Force2Animation.Play();
                break;
            case 1:
                this.Force1Animation.Play();
                break;
        }
    }

    public override void OnHitAsTarget(Brick otherBrick)
    {
        this.Force--;
        this.SetAnimation();
        this.Brick.ReportSuccessHit();

        if (this.Force <= 0)
        {
            this.Brick.DieFeedback();
            this.Brick.RemoveBrick();
        }
        else
        {
            this.Brick.HitFeedback();
        }
    }

    public override void OnHitAsProjectile(Brick otherBrick)
    {}
}
