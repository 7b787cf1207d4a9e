/*
 * Script commands for haptics: one triggers a vibration on a body part, and the other installs
 * actuators in the haptics system. Both get that system through RegisterSystem, which must run
 * before Enter.
 */
using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.Utils;
using ZalveTec.Systems;


[SCLCommandCategory( "Haptics" )]
public class ApplyForceFeedBack : SCLCommand, ZalveTec.Systems.CBComponent<HapticsSystem>
{
    public HumanBodyParts           BodyPart;
    public float                    Intensity = 0.0f;
    public float                    Duration;

    HapticsSystem                   hapticsSystem;

    public void RegisterSystem( HapticsSystem System )
    {
        hapticsSystem = System;
    }

    public override void Enter()
    {
        // HapticsSystem skips any missing actuator for the chosen part, so with none assigned this
        // does nothing.
        hapticsSystem.ApplyForceFeedBack( BodyPart, Intensity, Duration );
    }
}

[SCLCommandCategory( "Haptics" )]
public class ConfigureHaptics : SCLCommand, ZalveTec.Systems.CBComponent<HapticsSystem>
{
    public Actuator                 HeadActuator;
    public Actuator                 LeftHandActuator;
    public Actuator                 RightHandActuator;

    HapticsSystem                   hapticsSystem;

    public void RegisterSystem( HapticsSystem System )
    {
        hapticsSystem = System;
    }

    public override void Enter()
    {
        // A null field clears that slot, and later vibrations skip it.
        hapticsSystem.SetActuator( HumanBodyParts.Head, HeadActuator );
        hapticsSystem.SetActuator( HumanBodyParts.LeftHand, LeftHandActuator );
        hapticsSystem.SetActuator( HumanBodyParts.RightHand, RightHandActuator );
    }

}
