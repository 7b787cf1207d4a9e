/*
 * Script command that writes GalaxyId into the registered GameDataSystem's CurrentGalaxy on entry;
 * before registration it does nothing. Its description shows the id.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;

/// <summary>
/// Sets the current galaxy index in the GameDataSystem
/// </summary>
[SCLCommandCategory("Break-A-Brick")]
public class SetCurrentGalaxy : SCLCommand, CBComponent<GameDataSystem>
{
    public int GalaxyId;
    
    private GameDataSystem gameDataSystem;

    public void RegisterSystem(GameDataSystem System)
    {
        this.gameDataSystem = System;
    }

    public override void Enter()
    {
        if(this.gameDataSystem != null)
            this.gameDataSystem.CurrentGalaxy = this.GalaxyId;
    }

    public override string StringDescription()
    {
        return "Set Current Galaxy '" +  this.GalaxyId + "'";
    }
}
