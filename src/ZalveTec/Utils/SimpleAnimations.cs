/*
 * Serializable holders, pairing an Animator with a state, parameter or trigger name, for setup in
 * the inspector. AnimationReference works on layer 0: Play starts the state only when
 * IsCurrentState reports false, and SetSpeed changes the speed only when it reports true.
 */
using System;
using UnityEngine;
using ZalveTec.Extensions;

namespace ZalveTec.Utils {
	[Serializable]
	public class AnimationParameter {
		public Animator	Animator;
		public string	ParameterId;
	}
	
	[Serializable]
	public class AnimationReference {
		public Animator Animator;
		public string AnimationId;
		
		int	Layer = 0;
	
		public void Play( float time = 0.0f ) {
			if( !IsPlaying() ) {
				Animator.Play( AnimationId, Layer, time );
			}
		}
	
		public bool IsPlaying() {
			return Animator.IsCurrentState( AnimationId, Layer );
		}
		
		public float GetPlaybackTime() {
			return Animator.playbackTime;
		}
		
		public void SetSpeed( float speed ) {
			if( IsPlaying() ) {
				Animator.speed = speed;
			}
		}
	}
	
	[Serializable]
	public class AnimationTrigger {
		public Animator	Animator;
		public String	TriggerId;
	}
}
