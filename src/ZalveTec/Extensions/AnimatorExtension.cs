using UnityEngine;

namespace ZalveTec.Extensions {
	public static class AnimatorExtension {
		/// <summary>
		/// Whether the state named id is the current state of the layer.
		/// </summary>
		public static bool IsCurrentState( this Animator animator, string id, int layer ) {
			return animator.GetCurrentAnimatorStateInfo( layer ).IsName( id );
		}

		/// <summary>
		/// How many times the current state of the layer has played through.
		/// </summary>
		public static int GetNumberOfLoops( this Animator animator, int layer ) {
			return (int)animator.GetCurrentAnimatorStateInfo( layer ).normalizedTime;
		}
	}
}
