/*
 * Holds one actuator per slot (head, left hand, right hand) and routes vibration requests for a
 * body part or group of parts to the matching slots. Each system update advances every assigned
 * actuator once. Slots are filled by SetActuator or directly through the public fields. Null slots
 * are skipped everywhere, so an empty slot silently drops requests.
 */
using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    public class HapticsSystem : CBSystem
    {
        public Actuator         HeadActuator;
        public Actuator         LeftHandActuator;
        public Actuator         RightHandActuator;

        public void ApplyForceFeedBack( HumanBodyParts bodyPart, float intensity, float duration )
        {
            // All reaches the three slots and BothHands the two hand slots; a body part without a
            // case here does nothing.
            switch ( bodyPart ) {
                case HumanBodyParts.All:
                    if ( HeadActuator != null ) {
                        HeadActuator.SetVibration( intensity, duration );
                    }
                    if ( LeftHandActuator != null ) {
                        LeftHandActuator.SetVibration( intensity, duration );
                    }
                    if ( RightHandActuator != null ) {
                        RightHandActuator.SetVibration( intensity, duration );
                    }
                    break;
                case HumanBodyParts.Head:
                    if ( HeadActuator != null ) {
                        HeadActuator.SetVibration( intensity, duration );
                    }
                    break;
                case HumanBodyParts.LeftHand:
                    if ( LeftHandActuator != null ) {
                        LeftHandActuator.SetVibration( intensity, duration );
                    }
                    break;
                case HumanBodyParts.RightHand:
                    if ( RightHandActuator != null ) {
                        RightHandActuator.SetVibration( intensity, duration );
                    }
                    break;
                case HumanBodyParts.BothHands:
                    if ( LeftHandActuator != null ) {
                        LeftHandActuator.SetVibration( intensity, duration );
                    }
                    if ( RightHandActuator != null ) {
                        RightHandActuator.SetVibration( intensity, duration );
                    }
                    break;
            }
        }

        public void SetActuator( HumanBodyParts bodyPart, Actuator actuator )
        {
            // Passing null empties the named slots, which ApplyForceFeedBack and UpdateSystem then
            // skip.
            switch ( bodyPart ) {
                // The same actuator lands in every slot, so an All request then calls SetVibration
                // on it three times, and each update calls UpdateVibration on it three times.
                case HumanBodyParts.All:
                    HeadActuator = actuator;
                    LeftHandActuator = actuator;
                    RightHandActuator = actuator;
                    break;
                case HumanBodyParts.Head:
                    HeadActuator = actuator;
                    break;
                case HumanBodyParts.LeftHand:
                    LeftHandActuator = actuator;
                    break;
                case HumanBodyParts.RightHand:
                    RightHandActuator = actuator;
                    break;
                // Both hand slots get the same actuator, as in the All case.
                case HumanBodyParts.BothHands:
                    LeftHandActuator = actuator;
                    RightHandActuator = actuator;
                    break;
            }
        }

        /// <summary>
        /// Each non-null slot gets UpdateVibration once per call, and dt is not passed on.
        /// </summary>
        override public void UpdateSystem( float dt )
        {
            if ( HeadActuator != null ) {
                HeadActuator.UpdateVibration();
            }
            if ( LeftHandActuator != null ) {
                LeftHandActuator.UpdateVibration();
            }
            if ( RightHandActuator != null ) {
                RightHandActuator.UpdateVibration();
            }
        }

    }
}
