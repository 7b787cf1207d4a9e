using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.Systems;
using ZalveTec.Utils;

/** PauseGame.
*   This command is used to pause the game.
*/
[SCLCommandCategory( "Pause" )]
public class PauseGame : SCLCommand, ZalveTec.Systems.CBComponent<PauseSystem>
{
    PauseSystem                         pauseSystem;

    public void RegisterSystem( PauseSystem System )
    {
        pauseSystem = System;
    }

    /// <summary>
    /// A first attempt may be refused by the cooldown or the block; UpdateCommand keeps retrying.
    /// </summary>
    public override void Enter()
    {
        pauseSystem.PauseGame();
    }

    /// <summary>
    /// While PauseBlocked stays set, this never becomes true and the command never finishes.
    /// </summary>
    public override bool IsDone()
    {
        // If is paused return true, because this means that the pause 
        // did effectively succeed
        return pauseSystem.IsPaused();
    }

    // As long as we wait but we are not yet paused, try to pause
    public override void UpdateCommand()
    {
        pauseSystem.PauseGame();
    }

    override public string StringDescription()
    {
        return "Pause Game";
    }
}

/** ResumeGame.
*   This command is used to resume the game from pause.
*/
[SCLCommandCategory( "Pause" )]
public class ResumeGame : SCLCommand, ZalveTec.Systems.CBComponent<PauseSystem>
{
    PauseSystem                         pauseSystem;

    public void RegisterSystem( PauseSystem System )
    {
        pauseSystem = System;
    }

    public override void Enter()
    {
        pauseSystem.ResumeGame();
    }

    /// <summary>
    /// Finishes only after the cooldown from the last pause has run out.
    /// </summary>
    public override bool IsDone()
    {
        // If is not paused return true, because this means that the resume 
        // did effectively succeed
        return !pauseSystem.IsPaused();
    }

    // As long as we wait but we are not yet resumed, try to resume
    public override void UpdateCommand()
    {
        pauseSystem.ResumeGame();
    }

    override public string StringDescription()
    {
        return "Resume Game";
    }
}

[SCLCommandCategory( "Pause" )]
public class BlockPauseGame : SCLCommand, ZalveTec.Systems.CBComponent<PauseSystem>
{
    public bool                         Unblock = false;

    PauseSystem                         pauseSystem;

    public void RegisterSystem( PauseSystem System )
    {
        pauseSystem = System;
    }

    public override void Enter()
    {
        // Unblock false blocks pausing and true allows it again.
        pauseSystem.PauseBlocked = !Unblock;
    }

    override public string StringDescription()
    {
        if( Unblock == true ) {
            return "Unblock Pause Game";
        } else {
            return "Block Pause Game";
        }
    }

}
