/*
 * Base for game-mode rules. Subclasses react to brick hits and misses, bricks leaving the level,
 * ship hits, game over and a solved level. The base keeps the PauseSystem and AudioSystem handed
 * in through RegisterSystem. It also caches the score manager and score UI from the GameLogic
 * given to RegisterLogic.
 */
using UnityEngine;

using ZalveTec.Systems;
using ZalveTec.Utils;

public abstract class GameMode : MonoBehaviour, CBComponent<AudioSystem>, CBComponent<PauseSystem> {

    public GamePhaseManager PhaseManager;
    [ReadOnly]
    public bool[] unlockedRanks;
    [ReadOnly]
    public bool Deactivated;
    [ReadOnly]
    public GameLogic Logic;

    [ReadOnly]
    public ScoreManager ScoreManager;
    [ReadOnly]
    public ScoreUICollection ScoreUI;

    protected PauseSystem pauseSystem;
    protected AudioSystem audioSystem;

    public abstract GameModeType GetGameModeType();

    public abstract void SuccessfulBrickHit(Brick brick);

    public abstract void FailedBrickHit(Brick brick);

    public abstract void BrickOutOfLevel(Brick brick);

    public abstract void ShipHit(Ship ship, GameObject other);

    public abstract void ProcessGameOver(LevelShared levelShared);

    public abstract void ProcessLevelSolved(LevelShared levelShared);

    public void RegisterSystem(PauseSystem System) {
        pauseSystem = System;

        // Pause and resume events go to the virtual hooks, which do nothing unless a subclass
        // overrides them.
        pauseSystem.OnPause += PauseGame;
        pauseSystem.OnResume += ResumeGame;
    }

    public void RegisterSystem(AudioSystem System) {
        audioSystem = System;
    }

    protected virtual void ResumeGame() {
    }

    protected virtual void PauseGame() {
    }

    /// <summary>
    /// ScoreManager and ScoreUI are copied from the logic here, so they stay null until this runs.
    /// </summary>
    public virtual void RegisterLogic(GameLogic logic) {
        this.Logic = logic;
        this.ScoreManager = this.Logic.ScoreManager;
        this.ScoreUI = this.Logic.ScoreUICollection;
    }
}
