/*
 * Gives a brick's strategy its physics components, level references, state flags and sounds, and
 * routes trigger contacts to that strategy. DefaultVelocity holds the normal fall and
 * CurrentVelocity the value saved on pause. The Report methods forward to GameLogic. RemoveBrick
 * queues the brick with BricksManager and stops it.
 */
using ZalveTec.Systems;
using ZalveTec.Utils;
using UnityEngine;

/// <summary>
/// Exposes components to its corresponding ABrickStrategy.
/// Brick is used as a Dependency Injection holder.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class Brick : MonoBehaviour, CBComponent<AudioSystem>
{
    public int ScoreValue;
    [ReadOnly]
    public GameLogic Logic;
    [ReadOnly]
    public BricksManager LevelManager;
    [ReadOnly]
    public Column Column;

    [HideInInspector]
    public Rigidbody2D Rigidbody;
    [HideInInspector]
    public BoxCollider2D Collider;    
    public ABrickStrategy Strategy;

    [ReadOnly]
    public bool IsDestroyable = true;
    [ReadOnly]
    public bool IsBeingPulled = false;
    [ReadOnly]
    public Vector2 DefaultVelocity;
    [ReadOnly]
    public Vector2 CurrentVelocity;
    [ReadOnly]
    public bool IsProjectile;
    [ReadOnly]
    public bool IsDisarmed;

    public SFXGroup SoundOnPull;
    public SFXGroup SoundOnShoot;
    public SFXGroup SoundOnHit;
    public SFXGroup SoundOnDie;
    [ReadOnly]
    public AudioSystem AudioSystem;

    public void RegisterSystem(AudioSystem System)
    {
        this.AudioSystem = System;
    }

    public bool CanHarmPlayer()
    {
        return !this.IsBeingPulled && !this.IsProjectile;
    }

    void Awake()
    {
        this.Rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
        this.Collider = this.gameObject.GetComponent<BoxCollider2D>();
        // ABrickStrategy also fetches Brick in its own Awake, so the link holds whichever Awake
        // runs first; Strategy must already be assigned or this throws.
        this.Strategy.Brick = this;
    }

	public void ActivateSlowMotion(float fallspeed)
	{        
        // Pulled bricks and projectiles keep their own velocity and are left out of slow motion,
        // here and in DeactivateSlowMotion.
        if (!this.IsBeingPulled && !this.IsProjectile)
        {
            Vector2 newVelocity = this.DefaultVelocity.Clone();

            // Example: DefaultVelocity (2, -4) with fallspeed 1 gives scale 0.25 and velocity
            // (0.5, -1), keeping the slope; a zero vertical speed sets x to 0.
            float scale = 0;
            if (newVelocity.y != 0)
                scale = Mathf.Abs(fallspeed / newVelocity.y);

            newVelocity.x = newVelocity.x * scale;
            newVelocity.y = -1f * fallspeed; 

            this.Rigidbody.velocity = newVelocity;
        }
	}

    public void DeactivateSlowMotion()
	{
        if(!this.IsBeingPulled && !this.IsProjectile)
            this.Rigidbody.velocity = this.DefaultVelocity;
	}  

    public void Arm()
    {
        this.IsDisarmed = false;
    }

    public void Disarm()
    {
        this.IsDisarmed = true;
    }

    public void ReportOutOfLevel()
    {
        this.Logic.BrickOutOfLevel(this);
    }

    public void ReportSuccessHit()
    {
        this.Logic.SuccessfulBrickHit(this);
    }

    public void ReportFailureHit()
    {
        this.Logic.FailedBrickHit(this);
    }

    public void RemoveBrick()
    {
        // Removal is only queued, because the manager deactivates the brick in its LateUpdate;
        // zeroing velocity stops the brick until then.
        this.LevelManager.RemoveBrick(this);        
        this.Rigidbody.velocity = Vector2.zero;
    }

    #region SFX
    public void PullFeedback()
    {
        this.PlaySFX(this.SoundOnPull);
    }

    public void ShootFeedback()
    {
        this.PlaySFX(this.SoundOnShoot);
    }

    public void HitFeedback()
    {
        this.PlaySFX(this.SoundOnHit);
    }

    public void DieFeedback()
    {
        this.PlaySFX(this.SoundOnDie);
    }

    public void PlaySFX(SFXGroup sfx)
    {
        if (this.AudioSystem != null)
        {
            this.AudioSystem.PlaySFXGroup(sfx);
        }
    }
    #endregion  
   
    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        Brick otherBrick = otherCollider.gameObject.GetComponent<Brick>();
        if (otherBrick != null)
        {
            // An armed projectile acts first as projectile, then as the other brick's attacker;
            // otherwise OnHit runs only when the other brick is not a projectile.
            if (this.IsProjectile && !this.IsDisarmed)
            {
                this.Strategy.OnHitAsProjectile(otherBrick);

                if (otherBrick.IsDestroyable)
                    otherBrick.Strategy.OnHitAsTarget(this);
            }
            else if (!otherBrick.IsProjectile)
            {
                this.Strategy.OnHit(otherBrick);
            }
        }
    }

    public void PauseGame()
    {
        // The velocity is saved before zeroing so that ResumeGame restores it; a second pause
        // without a resume would save zero.
        this.CurrentVelocity = this.Rigidbody.velocity.Clone();
        this.Rigidbody.velocity = Vector2.zero;

        if (!this.Logic.GameOver)
            this.Strategy.OnPause();
    }

    public void ResumeGame()
    {
        this.Rigidbody.velocity = this.CurrentVelocity;

        if (!this.Logic.GameOver)
            this.Strategy.OnResume();
    }

}
