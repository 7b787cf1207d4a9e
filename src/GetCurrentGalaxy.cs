using ZalveTec.Systems;
using ZalveTec.uSCL;

/// <summary>
/// Saves the current galaxy index in the player preferences.
/// </summary>
[SCLCommandCategory("Break-A-Brick")]
public class GetCurrentGalaxy : SCLCommand, CBComponent<GameDataSystem>, CBComponent<PlayerPrefsSystem>
{
    public PlayerPrefsEntryRef PlayerPref;

    private GameDataSystem gameDataSystem;
    private PlayerPrefsSystem playerPrefsSystem;

    public void RegisterSystem(GameDataSystem System)
    {
        this.gameDataSystem = System;
    }

    public void RegisterSystem(PlayerPrefsSystem System)
    {
        this.playerPrefsSystem = System;
    }

    /// <summary>
    /// Nothing is stored unless both systems have been registered and an entry is linked.
    /// </summary>
    public override void Enter()
    {
        if(this.gameDataSystem != null && this.playerPrefsSystem != null && this.PlayerPref != null)
            this.playerPrefsSystem.SetInt(this.PlayerPref.name, this.gameDataSystem.CurrentGalaxy);
    }

    /// <summary>
    /// Shows an empty name when no entry is linked.
    /// </summary>
    public override string StringDescription()
    {
        string title = string.Empty;
        if (this.PlayerPref != null)
            title = this.PlayerPref.name;

        return "Push Current Galaxy to '" + title + "'";
    }
}
