/*
 * Wraps camera effects as SCL commands. Each command acts on its Cam when one is assigned and
 * otherwise falls back to the CameraSystem stored by RegisterSystem, so that system must be
 * registered for the no-Cam case. Most commands act once in Enter. FadeCamera and FadeSkybox are
 * timed: Enter loads a countdown from Duration, UpdateCommand interpolates the value and subtracts
 * Time.deltaTime, IsDone reports completion once the countdown reaches zero, and Exit snaps to the
 * end value. LerpCamera hands the motion to CameraSystem and polls it until it finishes.
 */
using UnityEngine;

using ZalveTec.Systems;
using ZalveTec.Utils;

namespace ZalveTec.uSCL
{
	/// <summary>
	/// Fades brightness over Duration seconds: In rises from 0 to 1, Out falls from 1 to 0.
	/// </summary>
	[SCLCommandCategory("Camera")]
	public class FadeCamera : SCLCommand, CBComponent<CameraSystem>
	{
		public CBCamera Cam;
		public InOut FadeType;
		public float Duration;
		/// <summary>
		/// Seconds remaining. Enter sets it, UpdateCommand counts it down, and IsDone reads it.
		/// </summary>
		float timeLeft;
        CameraSystem cameraSystem;
		

        /* Begin SCLCommand */
		
		public void RegisterSystem(CameraSystem System){
			this.cameraSystem = System;
		}
		
		public override void Enter()
		{
            timeLeft = Duration;
		}

		public override bool IsDone()
		{
			// Enter copies Duration into timeLeft, so a zero or negative Duration finishes the
			// command at once.
			return (timeLeft <= 0);
		}

        public override void UpdateCommand()
        {
            if (Cam != null)
            {
                // Besides skipping finished fades, this guard keeps timeLeft / Duration from being
                // evaluated when Duration is zero.
                if (timeLeft > 0)
                {
                    if (FadeType == InOut.In)
                    {
                        // t = timeLeft / Duration falls from 1 toward 0, so Lerp(1, 0, t) rises
                        // from 0 toward 1. For example, Duration 2 and timeLeft 0.5 give t = 0.25
                        // and brightness 0.75.
                        Cam.SetBrightness(Mathf.Lerp(1.0f, 0.0f, timeLeft / Duration));
                    }
                    else
                    {
                        // For Out the result equals t itself and drops from 1 toward 0; t = 0.25
                        // gives brightness 0.25.
                        Cam.SetBrightness(Mathf.Lerp(0.0f, 1.0f, timeLeft / Duration));
                    }
                }
            }
            else
            {
                // Same interpolation, applied through CameraSystem when no specific camera is set.
                if (timeLeft > 0)
                {
                    if (FadeType == InOut.In)
                    {
                        cameraSystem.SetBrightness(Mathf.Lerp(1.0f, 0.0f, timeLeft / Duration));
                    }
                    else
                    {
                        cameraSystem.SetBrightness(Mathf.Lerp(0.0f, 1.0f, timeLeft / Duration));
                    }
                }
            }
            // Decrements after applying the value, so the first update uses the full Duration
            // (brightness 0 for In), and timeLeft may end below zero.
            timeLeft -= Time.deltaTime;
        }

		/// <summary>
		/// The last update runs while timeLeft is still positive, so the value stops short of its
		/// end. Exit writes the exact end value: 1 after In, 0 after Out.
		/// </summary>
		public override void Exit()
		{
            if (Cam != null)
            {
                if (FadeType == InOut.In)
                {
                    Cam.SetBrightness(1.0f);
                }
                else
                {
                    Cam.SetBrightness(0.0f);
                }
            }
            else
            {
                if (FadeType == InOut.In)
                {
                    cameraSystem.SetBrightness(1.0f);
                }
                else
                {
                    cameraSystem.SetBrightness(0.0f);
                }
            }
		}
		
		/* End SCLCommand */
		
	}

    /// <summary>
    /// Same countdown as FadeCamera, but drives skybox exposure between 0 and 0.5: In rises toward
    /// 0.5, Out falls toward 0.
    /// </summary>
    [SCLCommandCategory("Camera")]
    public class FadeSkybox : SCLCommand, CBComponent<CameraSystem>
    {
       public CBCamera Cam;
       public InOut FadeType;
       public float Duration;
       float timeLeft;
       CameraSystem cameraSystem;


       /* Begin SCLCommand */

       public void RegisterSystem(CameraSystem System)
       {
           this.cameraSystem = System;
       }

       public override void Enter()
       {
           timeLeft = Duration;
       }

       public override bool IsDone()
       {
           return (timeLeft <= 0);
       }

       public override void UpdateCommand()
       {
           if (Cam != null)
           {
               if (timeLeft > 0)
               {
                   if (FadeType == InOut.In)
                   {
                       // With t = timeLeft / Duration, exposure is 0.5 × (1 − t); t = 0.4 gives
                       // 0.3.
                       Cam.SetSkyboxExposure(Mathf.Lerp(0.5f, 0.0f, timeLeft / Duration));
                   }
                   else
                   {
                       // Here exposure is 0.5 × t, so t = 0.4 gives 0.2.
                       Cam.SetSkyboxExposure(Mathf.Lerp(0.0f, 0.5f, timeLeft / Duration));
                   }
               }
           }
           else
           {
               if (timeLeft > 0)
               {
                   if (FadeType == InOut.In)
                   {
                       cameraSystem.SetSkyboxExposure(Mathf.Lerp(0.5f, 0.0f, timeLeft / Duration));
                   }
                   else
                   {
                       cameraSystem.SetSkyboxExposure(Mathf.Lerp(0.0f, 0.5f, timeLeft / Duration));
                   }
               }
           }
           // Same post-apply decrement as FadeCamera; Exit then supplies the exact final exposure.
           timeLeft -= Time.deltaTime;
       }

       public override void Exit()
       {
           if (Cam != null)
           {
               if (FadeType == InOut.In)
               {
                   Cam.SetSkyboxExposure(0.5f);
               }
               else
               {
                   Cam.SetSkyboxExposure(0.0f);
               }
           }
           else
           {
               if (FadeType == InOut.In)
               {
                   cameraSystem.SetSkyboxExposure(0.5f);
               }
               else
               {
                   cameraSystem.SetSkyboxExposure(0.0f);
               }
           }
       }

       /* End SCLCommand */

    }
	//==========================================================================
	/*
     * Lerps the main camera
     */
	[SCLCommandCategory("Camera")]
	public class LerpCamera : SCLCommand, CBComponent<CameraSystem>
	{
		/// <summary>
		/// Target, Duration, Distance and EasingType go unchanged to CameraSystem.LerpMainCamera,
		/// which interprets them.
		/// </summary>
		public Transform Target;
		public float Duration;
		public float Distance;
		public Easing.Type EasingType;
		
		/* Lerp */
		private CameraSystem cameraSystem;
		Vector3 initialPosition;
		Vector3 targetPosition;
		float startTime;
		GameObject GO;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
			this.cameraSystem = System;
        }

        public override void Enter()
        {
            cameraSystem.LerpMainCamera(Target, Duration, Distance, EasingType);
        }

        public override bool IsDone()
        {
            // Completion is polled from CameraSystem instead of being timed by this command.
            return !cameraSystem.IsLerping();
        }
		/* End SCLCommand */
		
	}

    //==========================================================================
	/*
     * Sets the marker for the billboard effect.
     */
	[SCLCommandCategory("Camera")]
	public class SetBillboardTransform : SCLCommand, CBComponent<CameraSystem>
	{
		public Transform BillboardTransform;
		CameraSystem cameraSystem;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
			this.cameraSystem = System;
        }

        public override void Enter()
        {
			
			// Assigns the field even when it is null, replacing whatever marker the system held.
			cameraSystem.BillboardTransform = BillboardTransform;
        }
		
		/* End SCLCommand */
		
	}

    [SCLCommandCategory("Camera")]
    public class SetCameraBrightness : SCLCommand, CBComponent<CameraSystem>
    {
        public CBCamera Cam;
        public float Brightness;
        CameraSystem cameraSystem;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
            this.cameraSystem = System;
        }

        public override void Enter()
        {
            if (Cam != null)
            {
                Cam.SetBrightness(Brightness);
            }
            else
            {
                cameraSystem.SetBrightness(Brightness);
            }
        }
        
        /* End SCLCommand */

    }

    //-------------------------------------------------------------------
    /*
     * Sets the transform (position and rotation) of the camera.
     */
    [SCLCommandCategory("Camera")]
    public class SetCameraTransform : SCLCommand, CBComponent<CameraSystem>
    {
        public CBCamera Cam;
        public Transform Target;
        CameraSystem cameraSystem;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
			this.cameraSystem = System;
        }

        public override void Enter()
        {
            // With a Cam, world position and rotation are copied onto its GameObject directly, and
            // scale is left alone. Without one, CameraSystem.SetTransform applies Target.
            if (Cam != null)
            {
                Cam.gameObject.transform.position = Target.position;
                Cam.gameObject.transform.rotation = Target.rotation;
            }
            else
            {
                cameraSystem.SetTransform(Target);
            }
        }
		
		/* End SCLCommand */
		
	}

    //==========================================================================
    /*
     * Sets the clear flag and color
     */
    [SCLCommandCategory("Camera")]
    public class SetClearFlag : SCLCommand, CBComponent<CameraSystem>
    {
        public CBCamera Cam;
        public CameraClearFlags ClearFlag;
        public Color SolidColor;
        public Material CustomSkybox;
        CameraSystem cameraSystem;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
			this.cameraSystem = System;
        }

        public override void Enter()
        {
            if (Cam != null)
            {
                Cam.SetClearFlag(ClearFlag, SolidColor, CustomSkybox);
            }
            else
            {
                cameraSystem.SetClearFlag(ClearFlag, SolidColor, CustomSkybox);
            }
        }
		
		/* End SCLCommand */
		
	}

    //==========================================================================
    /*
     * Sets the clipping planes of the camera.
     */
    [SCLCommandCategory("Camera")]
    public class SetClippingPlanes : SCLCommand, CBComponent<CameraSystem>
    {
        public CBCamera Cam;
        public float Near;
        public float Far;
        CameraSystem cameraSystem;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
			this.cameraSystem = System;
        }

        public override void Enter()
        {
			// Clamps Near to at least 0.01 and writes the result back into the field. Near 0
			// becomes 0.01 and stays that way on later runs; Far is passed unchanged.
			if(Near < 0.01f) {
				Near = 0.01f;
			}
            if (Cam != null)
            {
                Cam.SetClippingPlanes(Near, Far);
            }
            else
            {
                cameraSystem.SetClippingPlanes(Near, Far);
            }
        }
		
		/* End SCLCommand */
		
	}

    [SCLCommandCategory("Camera")]
    public class SetSkyboxExposure : SCLCommand, CBComponent<CameraSystem>
    {
        public CBCamera Cam;
        public float Exposure;
        CameraSystem cameraSystem;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
            this.cameraSystem = System;
        }

        public override void Enter()
        {
            if (Cam != null)
            {
                Cam.SetSkyboxExposure(Exposure);
            }
            else
            {
                cameraSystem.SetSkyboxExposure(Exposure);
            }
        }

        /* End SCLCommand */

    }
	

    //==========================================================================
    /*
     * Shakes the camera
     */
	[SCLCommandCategory("Camera")]
	public class ShakeCamera : SCLCommand, CBComponent<CameraSystem>
	{
        public CBCamera Cam;
        CameraSystem cameraSystem;
        /// <summary>
        /// Default shake settings, passed unchanged to Shake on either the Cam or the CameraSystem.
        /// </summary>
        public float Intensity = 0.3f;
        public float Decay = 0.002f;

        /* Begin SCLCommand */

        public void RegisterSystem(CameraSystem System)
        {
            this.cameraSystem = System;
        }

        public override void Enter()
        {
            if (Cam != null)
            {
                Cam.Shake(Intensity, Decay);
            }
            else
            {
                cameraSystem.Shake(Intensity, Decay);
            }
        }
		
        /* End SCLCommand */
		
	}

}
