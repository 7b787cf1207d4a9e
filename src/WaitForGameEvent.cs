/*
 * Stays unfinished until the game logic has raised WaitForEvent NumberOfEvents times. Enter resets
 * the counter and subscribes to the logic's GameEvents. Each matching event lowers the count, and
 * Exit unsubscribes.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick")]
public class WaitForGameEvent : SCLCommand 
{
    //Event to wait for
    public GameEvent WaitForEvent;
    //Number of events until action is done
    public int NumberOfEvents = 1;
    int EventCount;

    bool receivedEvent;
    LevelShared LevelShared;

    void Awake()
    {
        LevelShared = FindObjectOfType<LevelShared>();
        if (LevelShared == null)
        {
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
        }
    }

    public override bool IsDone()
    {
        // Done at zero or below, so a NumberOfEvents of 0 or less finishes at once; with 3, the
        // third matching event finishes it.
        return EventCount <= 0;
    }

    public override void Enter()
    {
        EventCount = NumberOfEvents;

        if (LevelShared != null)
        {
            LevelShared.Logic.GameEvents += EvaluateEvent;
        }
    }

    public override void Exit()
    {
        if (LevelShared != null)
        {
            LevelShared.Logic.GameEvents -= EvaluateEvent;
        }
    }

    void EvaluateEvent(GameEvent gameEvent)
    { 
        if(WaitForEvent == gameEvent)
        {
            EventCount--;
        }
    }

    public override string StringDescription()
    {
        return "Wait for Game Event: '" + WaitForEvent + "'";
    }
}
