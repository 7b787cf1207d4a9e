/*
 * Script command that has its linked generator build a level on entry; if none is linked, it logs
 * an error. Its description names the generator's object.
 */
using ZalveTec.uSCL;
using UnityEngine;

[SCLCommandCategory("Break-A-Brick")]
[SCLCommandTooltip("Generates a level")]
public class GenerateBABLevel : SCLCommand
{
    public ALevelGenerator Generator;

    public override void Enter()
    {
        if (this.Generator == null)
        {
            UnityEngine.Debug.LogError("Manager or Generator not linked!");
            return;
        }

        Generator.GenerateLevel();
    }

    public override string StringDescription()
    {
        if (this.Generator == null)
            return "Generate Level: --";

        return "Generate Level: " + this.Generator.name;
    }
}
