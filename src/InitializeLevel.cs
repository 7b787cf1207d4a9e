/*
 * On entry, asks the registered LevelLoaderSystem to create the level; it does nothing if no
 * system has been registered yet.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;

/// <summary>
/// Creates the level through the LevelLoaderSystem.
/// </summary>
[SCLCommandCategory("Break-A-Brick")]
public class InitializeLevel : SCLCommand, CBComponent<LevelLoaderSystem>
{
    private LevelLoaderSystem LLSystem;

    public void RegisterSystem(LevelLoaderSystem System)
    {
        this.LLSystem = System;
    }

    public override void Enter()
    {
        if(this.LLSystem != null)
            this.LLSystem.CreateLevel();
    }
}
