using UnityEngine;
using ZalveTec.Utils;
using ZalveTec.uSCL;
using ZalveTec.Systems;

/// <summary>
/// Runs the core loop: pulling bricks into the ship, loading and shooting them, slow motion,
/// rockets, and forwarding outcomes to the game mode as game events.
/// </summary>
[RequireComponent(typeof(GameConfig))]
public class GameLogic : MonoBehaviour,
                         CBComponent<AudioSystem>,
                         CBComponent<PauseSystem>,
                         CBComponent<GameDataSystem>,
						 CBComponent<HotspotSystem>
{
	#region Delegates

	public delegate void GameEventDelegate(GameEvent gameEvent);
	public event GameEventDelegate GameEvents;

	#endregion

	#region Exported Members

	public BricksManager BricksManager;
    public ScoreManager ScoreManager;

    public TouchController TouchController;
    public GamePadController GamePadController;

    //A Placeholder that adjusts the position where loaded bricks are shown
    public Transform ShipStorage;

    [ReadOnly]
    public LevelShared LevelShared;
    [ReadOnly]
    public ScoreUICollection ScoreUICollection;
    [ReadOnly]
    public InputDevice InputDevice;
    [ReadOnly]
    public AInputManager InputController;
    [ReadOnly]
    public Ship Ship;

    //Is there at least one rocket unlocked?
    [ReadOnly]
    public bool RocketsUnlocked;
    //The number of available rockets
    [ReadOnly]
    public int RocketCounter;

    //Field Layout
    [ReadOnly]
	public MapLayout Layout;

    [ReadOnly]
	public GameMode GameMode;
	
    [ReadOnly]
    public GameConfig Config;

    //Primary Column of the ship
    [ReadOnly]
    public Column ShipColumn;
    //The pulled Brick
    [ReadOnly]
    public Brick PulledBrick;
    //The loaded brick... ready to shoot
    [ReadOnly]
    public Brick LoadedBrick;

    //Velocity of the pulled brick
    [ReadOnly]
    public Vector2 PulledBrickVelocity;

    //Distance between pulled Brick and Ship
    [ReadOnly]
    public float PulledBrickDistance;

    [ReadOnly]
    public GamePhaseManager PhaseManager;
    [ReadOnly]
    public bool SlowMoActive;
    [ReadOnly]
    public float SlowMoDuration;

    [ReadOnly]
    public bool GameOver;

    public SFXGroup ActivateSlowMoSound;
    public SFXGroup DeactivateSlowMoSound;

    PauseSystem PauseSystem;
    AudioSystem AudioSystem;
    GameDataSystem gameDataSystem;
	HotspotSystem hotspotSystem;
	#endregion

	#region Exported Methods

	/// <summary>
	/// Pause and resume are wired straight to the pause system; OnDestroy removes both handlers.
	/// </summary>
	public void RegisterSystem(PauseSystem System)
    {
        PauseSystem = System;

        PauseSystem.OnPause += Pause;
        PauseSystem.OnResume += Resume;
    }

    public void RegisterSystem(AudioSystem System)
    {
        AudioSystem = System;
    }
    
    public void RegisterSystem(GameDataSystem System)
    {
        gameDataSystem = System;

        // Upgrade 0 unlocks rockets; each rocket upgrade owned adds one rocket.
        RocketsUnlocked = gameDataSystem.GetRocketUpgrade(0);
        for (int i = 0; i < gameDataSystem.RocketUpgradePoolRef.Length; i++)
        {
            if (gameDataSystem.GetRocketUpgrade(i))
            {
                RocketCounter++;
            }
        }
    }

	public void RegisterSystem(HotspotSystem System)
	{
		hotspotSystem = System;
	}

    #endregion

	#region Unity Members
    
    void Awake()
    {
        this.BricksManager.Logic = this;

        Config = gameObject.GetComponent<GameConfig>();
    }

    /// <summary>
    /// Since the scene objects are initalized after awake, they are
    /// collected after the scene initializes properly (which it does
    /// BEFORE Awake methods are being invoked)
    /// </summary>
    public void GatherComponents()
    {
        // Secondary columns are turned off so the ship column search only finds the primary
        // column.
        Layout = LevelShared.Layout;
        Layout.DeactivateSecondaryColumns();

        Ship = LevelShared.Ship;

        ScoreUICollection = LevelShared.ScoreUI;
    }
    
    void OnDestroy()
    {
        if (PauseSystem != null)
        {
            PauseSystem.OnPause -= Pause;
            PauseSystem.OnResume -= Resume;
        }
    }

    void Pause()
    {
        Ship.Stop();

        //deactivate input
        if (InputController != null)
        {
            InputController.DisableInput();
        }
    }

    /// <summary>
    /// The input controller is chosen again on every resume, so a device switch during pause takes
    /// effect; unknown devices fall back to touch.
    /// </summary>
    void Resume()
    {
        //update rocket view
        UpdateRocketView();

        //check which input device is currently used
        InputDevice = gameDataSystem.GetInputDevice();

        switch (InputDevice)
        {
            case InputDevice.Touch:
                InputController = TouchController;
                break;

            case InputDevice.Gamepad:
                InputController = GamePadController;
                break;

            default:
                InputController = TouchController;
                break;
        }

        //activate input
        if (InputController != null)
        {
            // Setup runs only the first time a controller is used.
            if (!InputController.SetupDone)
            {
                InputController.Setup();
            }

            InputController.EnableInput();
        }
    }

	void Update () 
    {
        // While paused nothing moves, including the slow motion timer.
        if(PauseSystem != null && PauseSystem.IsPaused())
        {
            return;
        }

        //get column of the ship (used for pull action)
        ShipColumn = Pick.ByOverlap<Column>(Config.ColumnLayer,this.Ship.CachedTransform.position.ToVector2());

        //update input processor
        if (InputController != null && InputController.IsInputEnabled())
        {
            InputController.ProcessInput();
            InputController.UpdateStateMachine();
        }

        //update slow motion
        if (SlowMoActive)
        {
            // The slow motion timer counts real frame time; at or below zero it ends, resetting
            // the bricks and music.
            SlowMoDuration -= Time.deltaTime;
            if (SlowMoDuration.SmallerEqual(0))
            {
                SlowMoActive = false;
                BricksManager.DeactivateSlowMotion();

                AudioSystem.PlaySFXGroup(DeactivateSlowMoSound);

                //return to normal music effect
                AudioSystem.SetMusicEffect(AudioSystem.BackgroundMusicEffect.SpeedUp);
            }
        }

        //move pulled brick to ship
        if(PulledBrick != null)
        {
            //calculate movement of pulled brick (to ship)
            // At constant speed the brick slows only to stop at the ship in the last frame.
            Vector2 direction = this.Ship.CachedTransform.position - PulledBrick.transform.position;

            if (Config.PulledBrickMovement == MovementType.ConstantSpeed)
            {
                PulledBrick.Rigidbody.velocity = direction.normalized * Mathf.Min(Config.PulledBrickMovementSpeed, direction.magnitude / Time.deltaTime);
            }

            // Arrival is tested in the same frame the velocity is set, so a brick inside the
            // threshold is handled at once.
            if(direction.magnitude.SmallerEqual(Config.DistanceThreshold))
            {
                //brick got loaded
                if(PulledBrick.Strategy.Type == BrickType.Explosion)
                {
                    // Explosive bricks set themselves off with no target instead of being loaded.
                    PulledBrick.Strategy.OnHitAsTarget(null);
                    PulledBrick.Rigidbody.velocity = Vector2.zero;
                }
                else if(PulledBrick.Strategy.Type == BrickType.SlowMo)
                {
                    // Slow motion bricks are used up on arrival and start the timer instead of
                    // being loaded.
                    PulledBrick.RemoveBrick();
                    PulledBrick.Rigidbody.velocity = Vector2.zero;

                    BricksManager.ActivateSlowMotion(Config.SlowMoFallspeed);

                    SlowMoActive = true;
                    SlowMoDuration = Config.SlowMoDuration;

                    AudioSystem.PlaySFXGroup(ActivateSlowMoSound);

                    //activate slowmo effect
                    AudioSystem.SetMusicEffect(AudioSystem.BackgroundMusicEffect.SlowDown);
                }
                else
                {
                    LoadBrick(PulledBrick);
                }

                // Cleared in every case so the next pull or shoot is allowed.
                PulledBrick = null;
            }
        }

        UpdateRocketView();
    }

	void LateUpdate() 
	{
		// The loaded brick is shown again each frame after movement, keeping it drawn on the ship.
		if(LoadedBrick != null)
		{
			//assume that motion is finished
            this.Ship.ShowLoadedBrick(LoadedBrick);
		}
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Called when the Ship hits an enemy brick
    /// </summary>
    /// <param name="other"></param>
    [ExposeMethod]
    public void ShipGotHit(GameObject other)
    {
        GameMode.ShipHit(this.Ship, other);

        ThrowGameEvent(GameEvent.ShipHit);
    }

    public void ProcessGameOver()
    {
        GameOver = true;

        GameMode.ProcessGameOver(LevelShared);
        // The mode is switched off after handling game over so it takes no further input.
        GameMode.Deactivated = true;

        //Stop Ship
        this.Ship.Stop();
        // Restores normal music if slow motion was running; the flag itself stays set.
        if (SlowMoActive)
        {
            AudioSystem.SetMusicEffect(AudioSystem.BackgroundMusicEffect.SpeedUp);
        }
    }
    public void ProcessLevelSolved()
    {
        // GameOver is cleared so a solved level is not treated as lost.
        GameOver = false;

        GameMode.ProcessLevelSolved(LevelShared);
        GameMode.Deactivated = true;

        //Stop Ship
        this.Ship.Stop();
        if (SlowMoActive)
        {
            AudioSystem.SetMusicEffect(AudioSystem.BackgroundMusicEffect.SpeedUp);
        }
    }
    
    /// <summary>
    /// Process a brick that was destroyed through the player.
    /// </summary>
    /// <param name="brick"></param>
    public void SuccessfulBrickHit(Brick brick)
    {
        GameMode.SuccessfulBrickHit(brick);

        ThrowGameEvent(GameEvent.SuccessfulHit);
    }

    /// <summary>
    /// Process a brick that was shot and missed.
    /// </summary>
    /// <param name="brick"></param>
    public void FailedBrickHit(Brick brick)
    {
        GameMode.FailedBrickHit(brick);

        ThrowGameEvent(GameEvent.FailedHit);
    }

    /// <summary>
    /// Process a Brick that has travelled off level range
    /// </summary>
    public void BrickOutOfLevel(Brick brick)
    {
        GameMode.BrickOutOfLevel(brick);

        ThrowGameEvent(GameEvent.BrickOutOfLevel);
    }

    /// <summary>
    /// Register a new gamemode
    /// </summary>
    public void RegisterMode(GameMode gameMode)
    {
        // A null mode is rejected and the previous mode is kept.
        if (gameMode == null)
        {
            Debug.LogError("GameMode is null!");
            return;
        }

        this.GameMode = gameMode;
        this.GameMode.RegisterLogic(this);
    }

    public void ExecuteCommand(GameLogicActions action)
    {
        switch (action)
        {
            case GameLogicActions.ShootOrPull:
                ShootOrPull();
                break;

            case GameLogicActions.Shoot:
                Shoot();
                break;

            case GameLogicActions.Pull:
                Pull();
                break;

            case GameLogicActions.FireRocket:
                FireRocket();
                break;
        }
    }

    void LoadBrick(Brick brick)
    {
        // Input is told of the load first, then the brick is fixed to the ship storage point.
        InputController.OnPulledBrick();

        LoadedBrick = brick;
        // Loaded bricks keep the pulled flag, which Pull checks before taking a brick.
        LoadedBrick.IsBeingPulled = true;
        //Adjust Position according to ship
        LoadedBrick.transform.position = ShipStorage.position;
        LoadedBrick.Rigidbody.velocity = Vector2.zero;
        this.Ship.ShowLoadedBrick(LoadedBrick);

        ThrowGameEvent(GameEvent.LoadBrick);
    }

    public void ShootOrPull()
    {
        // Pull only when the ship is empty; otherwise shoot, which also fires a brick still on its
        // way.
        if(LoadedBrick == null && PulledBrick == null)
        {
            //pull
            Pull();
        }
        else
        {
            //shoot
            Shoot();
        }
    }

    public void Shoot()
    {
        // A brick still travelling to the ship can be shot at once without finishing its pull.
        if (LoadedBrick == null && PulledBrick != null)
        {
            LoadedBrick = PulledBrick;
            PulledBrick = null;
        }

        if (LoadedBrick != null)
        {
            InputController.OnShootBrick();

            //invoke brick-specific shot behaviour
            LoadedBrick.ShootFeedback();

            LoadedBrick.IsProjectile = true;
            // The shot starts at the ship itself, not at the storage point.
            LoadedBrick.transform.position = this.Ship.transform.position;
            LoadedBrick.Rigidbody.velocity = Vector2.up * Config.ShootSpeed;

            LoadedBrick = null;
            this.Ship.ShowLoadedBrick(null);

            ThrowGameEvent(GameEvent.ShootBrick);
        }
    }

    public void Pull()
    {
        // Only a primary column under the ship may pull, and only when nothing is pulled or loaded.
        if(LoadedBrick == null && PulledBrick == null && ShipColumn != null && ShipColumn.Type == ColumnType.Primary)
        {
            //get using raycast
            RaycastAnchor2D ray = ShipColumn.RaycastAnchor;

            if (ray != null)
            {
                Brick brick = ray.GetNearestHit<Brick>(Config.BricksLayer);

                if (brick != null)
                {
                    // Feedback plays on any hit brick, even one that cannot be pulled.
                    brick.PullFeedback();

                    // Bricks already in flight as projectiles cannot be pulled back.
                    if (brick.Strategy.IsPullable && !brick.IsProjectile)
                    {
                        ThrowGameEvent(GameEvent.PullBrick);

                        PulledBrick = brick;
                        PulledBrick.IsBeingPulled = true;
                        // Detaching the brick from its parent lets it move freely toward the ship.
                        PulledBrick.transform.parent = null;

                        PulledBrick.Rigidbody.velocity = Vector2.zero;
                    }
                }
            }
        }
    }

    public void LoadRocket()
    {
        if (RocketsAvailable() && LoadedBrick == null)
        {
            // A rocket is taken only when one is available and no brick is loaded; the count drops
            // before the instance exists.
            RocketCounter--;

            //create rocket instance
            Rocket rocketInstance = Instantiate(Config.RocketPrefab);
            // The new rocket's brick gets this logic so its hits report back here.
            rocketInstance.Brick.Logic = this;

            //pseudo-pull
            LoadBrick(rocketInstance.Brick);
        }
    }

    public void FireRocket()
    {
        // The same check LoadRocket uses runs first, so Shoot always fires the rocket just loaded,
        // never another brick.
        if(RocketsAvailable() && LoadedBrick == null)
        {
            UpdateRocketView();
            //Get new rocket and Shoot it
            LoadRocket();
            Shoot();
        }
    }

    public void UpdateRocketView()
    {
    }

    public bool RocketsAvailable()
    {
        // Both the unlock flag and a positive count are needed; RocketCounter of 0 means none.
        return RocketsUnlocked && RocketCounter > 0;
    }

    #endregion

    #region Private Methods

    public void ThrowGameEvent(GameEvent gameEvent)
	{
		// The null check covers the case where nothing is subscribed.
		if(this.GameEvents != null)
		{
			this.GameEvents(gameEvent);
		}
	}

	#endregion
}
