/*
 * Tracks a paused flag with a shared cooldown between state changes, and raises OnPause or
 * OnResume when the flag actually flips.
 */
using UnityEngine;
using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    public class PauseSystem : CBSystem
    {
        public             delegate void PauseDelegate();
        public             delegate void ResumeDelegate();

        public event       PauseDelegate    OnPause;
        public event       ResumeDelegate   OnResume;
        public float                        CooldownTime;


        [ReadOnly]
        public bool                         PauseBlocked = false;

        bool                                paused = false;

        float                               wait;

        override public void UpdateSystem( float dt )
        {
            // wait counts down each update and may go below zero; any value at or below zero
            // allows the next change.
            wait -= Time.deltaTime;
        }

        public bool IsPaused()
        {
            return paused;
        }

        public void PauseGame()
        {
            // PauseBlocked stops only pausing; ResumeGame ignores it.
            if ( PauseBlocked == false ) {
                if ( wait <= 0.0f ) {
                    if ( paused == false ) {
                        paused = true;
                        // Cooldown example: with CooldownTime 0.5, a resume 0.3 seconds after
                        // pausing is ignored, while one at 0.6 goes through.
                        wait = CooldownTime;
                        if ( OnPause != null ) {
                            OnPause();
                        }
                    }
                }
            }
        }

        public void ResumeGame()
        {
            if ( wait <= 0.0f ) {
                if( paused == true ) {
                    paused = false;
                    wait = CooldownTime;
                    // Invoken delegate function
                    if ( OnResume != null ) {
                        OnResume();
                    }
                }
            }
        }
    }
}
