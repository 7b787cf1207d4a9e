/*
 * Script command that on entry assigns its Level prefab to the registered LevelLoaderSystem's
 * LevelPrefab; it does nothing without a registered system.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;
using UnityEngine;

/// <summary>
/// Defines a Level prefab for the current level
/// </summary>
[SCLCommandCategory("Break-A-Brick")]
public class SetLevel : SCLCommand, CBComponent<LevelLoaderSystem>
{
    public Level LevelPrefab;

    private LevelLoaderSystem levelLoaderSystem;

    public void RegisterSystem(LevelLoaderSystem System)
    {
        this.levelLoaderSystem = System;
    }

    public override void Enter()
    {
        if(this.levelLoaderSystem != null)
            this.levelLoaderSystem.LevelPrefab = this.LevelPrefab;
    }
}
