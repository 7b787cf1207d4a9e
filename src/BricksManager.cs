/*
 * Tracks the bricks in play and takes them out in two steps. RemoveBrick queues a brick and raises
 * BrickDestroyed. LateUpdate moves each queued brick to the graveyard, deactivates it and raises
 * LevelEmptyEvent when none remain. Slow motion, pause and resume are forwarded to every active
 * brick, with pause and resume arriving as PauseSystem events.
 */
using ZalveTec.Extensions;
using ZalveTec.Systems;
using ZalveTec.Utils;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contains a pointer to all Brick objects currently on the screen.
/// </summary>
public class BricksManager : MonoBehaviour, CBComponent<PauseSystem>
{
    public GameObject BricksWrapper;
    public Transform BrickGraveyard;
    [ReadOnly]
    public GameLogic Logic;

    private List<Brick> ActiveBricks;
    private List<Brick> BricksToRemove;
    private PauseSystem PauseSystem;

    public delegate void OnEmptiedLevel();
    public event OnEmptiedLevel LevelEmptyEvent;

    void Awake()
    {
        this.ActiveBricks = new List<Brick>();
        this.BricksToRemove = new List<Brick>();
    }

    public void RegisterSystem(PauseSystem System)
    {
        this.PauseSystem = System;
        this.PauseSystem.OnPause += this.PauseGame;
        this.PauseSystem.OnResume += this.ResumeGame;
    }

    void OnDestroy()
    {
        if(this.PauseSystem != null)
        {
            this.PauseSystem.OnPause -= this.PauseGame;
            this.PauseSystem.OnResume -= this.ResumeGame;
        }
    }

    public void ClearLevel()
    {
        this.BricksWrapper.transform.SetPosition(0, 0, 0);
        List<GameObject> toDestroy = new List<GameObject>();
        foreach (Transform child in this.BricksWrapper.transform)
        {
            toDestroy.Add(child.gameObject);
        }
        // Children are gathered first so the loop never runs over a hierarchy that is being
        // destroyed.
        toDestroy.ForEach(delegate(GameObject child) { DestroyImmediate(child); });

        this.ActiveBricks.Clear();
        this.BricksToRemove.Clear();
    }

	public void ActivateSlowMotion(float fallspeed)
	{
        foreach (Brick b in this.ActiveBricks)
        {
            b.ActivateSlowMotion(fallspeed);
        }
	}

    public void DeactivateSlowMotion()
	{
		foreach(Brick b in this.ActiveBricks)
        {
			b.DeactivateSlowMotion();
        }  
	}  

    public void AddBrick(Brick brick)
    {
        this.ActiveBricks.Add(brick);
    }

    public void RemoveBrick(Brick brick)
    {
        // Repeat calls before the next LateUpdate are ignored, so the event fires once per queued
        // brick.
        if (!this.BricksToRemove.Contains(brick))
        {
            this.Logic.ThrowGameEvent(GameEvent.BrickDestroyed);
            this.BricksToRemove.Add(brick);
        }
    }

    void Update()
    {       
        if (this.PauseSystem == null || this.PauseSystem.IsPaused())
            return;
    }

    void LateUpdate()
    {
        // Noted before the loop so LevelEmptyEvent is raised only in a frame that actually removed
        // bricks, not every frame the list is empty.
        bool updateActiveBricks = this.BricksToRemove.Count > 0;

        foreach (Brick b in BricksToRemove)
        {            
            this.ActiveBricks.Remove(b);
            b.transform.position = this.BrickGraveyard.position;
            b.gameObject.SetActive(false);                      
        }

        if (updateActiveBricks)
        {
            BricksToRemove.Clear();
            // An active list that empties without any queued removal raises nothing here.
            if (ActiveBricks.Count <= 0 && this.LevelEmptyEvent != null)
            {
                this.LevelEmptyEvent();
            }
        }
    }

    void PauseGame()
    {
        foreach (Brick b in this.ActiveBricks)
            b.PauseGame();
    }

    void ResumeGame()
    {
        foreach (Brick b in this.ActiveBricks)
            b.ResumeGame();
    }

}
