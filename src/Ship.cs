/*
 * Drives the ship's visuals and its stops. It plays the storage and beam animations that match the
 * loaded brick, and before running the explode or hide action it zeroes the rigidbody's velocity.
 * Start shows the empty state, so the ship begins with the no-brick animations.
 */
using System;
using UnityEngine;
using ZalveTec.Utils;
using ZalveTec.uSCL;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Transform))]
public class Ship : MonoBehaviour
{
    public Rigidbody2D Ridigbody;

    public Transform LeftSideAnchor;
    public Transform RightSideAnchor;

    public AnimationReference StorageNoBrickLoaded;
    public AnimationReference StorageBlueBrickLoaded;
    public AnimationReference StorageGreenBrickLoaded;
    public AnimationReference StorageRedBrickLoaded;
    public AnimationReference StorageYellowBrickLoaded;
    public AnimationReference StorageRainbowBrickLoaded;

    public AnimationReference BeamNoBrickLoaded;
    public AnimationReference BeamBlueBrickLoaded;
    public AnimationReference BeamGreenBrickLoaded;
    public AnimationReference BeamRedBrickLoaded;
    public AnimationReference BeamYellowBrickLoaded;
    public AnimationReference BeamRainbowBrickLoaded;
    
    public SCLBaseAction ExplodeAction; 
    public SCLBaseAction HideAction;

    /// <summary>
    /// Filled in Awake with the ship's own Transform.
    /// </summary>
    [ReadOnly]
    public Transform CachedTransform;

    void Awake()
    {
        this.CachedTransform = this.gameObject.GetComponent<Transform>();
    }

    void Start()
    {
        this.ShowLoadedBrick(null);
    }

    /// <summary>
    /// Plays one storage and one beam animation per call. Null means empty, Rainbow has its own
    /// pair, and Color or ColorChanger bricks use their color. If the strategy is not a ColorBrick,
    /// or its color matches none of the four cases, nothing plays and the previous animations stay.
    /// </summary>
    public void ShowLoadedBrick(Brick loadedBrick)
    {
        if (loadedBrick == null)
        {
            this.StorageNoBrickLoaded.Play(0f);
            this.BeamNoBrickLoaded.Play(0f);
        }
        else if (loadedBrick.Strategy.Type == BrickType.Rainbow)
        {
            this.StorageRainbowBrickLoaded.Play(0f);
            this.BeamRainbowBrickLoaded.Play(0f);
        }
        else if (loadedBrick.Strategy.Type == BrickType.Color || loadedBrick.Strategy.Type == BrickType.ColorChanger)
        {
            ColorBrick colorBrick = loadedBrick.Strategy as ColorBrick;

            if (colorBrick != null)
            {
                switch (colorBrick.Color)
                {
                    case BrickColor.Blue:
                        this.StorageBlueBrickLoaded.Play(0f);
                        this.BeamBlueBrickLoaded.Play(0f);
                        break;

                    case BrickColor.Green:
                        this.StorageGreenBrickLoaded.Play(0f);
                        this.BeamGreenBrickLoaded.Play(0f);
                        break;

                    case BrickColor.Red:
                        this.StorageRedBrickLoaded.Play(0f);
                        this.BeamRedBrickLoaded.Play(0f);
                        break;

                    case BrickColor.Yellow:
                        this.StorageYellowBrickLoaded.Play(0f);
                        this.BeamYellowBrickLoaded.Play(0f);
                        break;
                }
            }
        }
    }

    [ExposeMethod]
    public void Explode()
    {
        this.Stop();
        this.ExplodeAction.Execute();
    }

    [ExposeMethod]
    public void Hide()
    {
        this.Stop();
        this.HideAction.Execute();
    }

    [ExposeMethod]
    public void Stop()
    {
        this.Ridigbody.velocity = Vector2.zero;
    }
}
