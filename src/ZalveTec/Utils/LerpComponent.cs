/*
 * Moves this object along the line between it and a target, easing over a duration. Lerp stores
 * the start point, end point and start time; LateUpdate then blends between them using real time
 * until progress reaches 1.
 */
using UnityEngine;

namespace ZalveTec.Utils {
	public class LerpComponent : MonoBehaviour {
		public Transform Target;
		public float Duration;
		public float Distance;
		public Easing.Type EasingType;

		private bool lerping;
		private Vector3 initialPosition;
		private Vector3 targetPosition;

		private float startTime;

		void Start () {
			lerping = false;
		}

		public bool isLerping() {
			return lerping;
		}
		
		public void Lerp( Transform Target, float Duration, float Distance, Easing.Type EasingType ) {
			this.Target = Target;
			this.Duration = Duration;
			this.Distance = Distance;
			this.EasingType = EasingType;
			
			initialPosition =  gameObject.transform.position;
			// With the object 10 units from the target and Distance 2, the end point sits 2 units
			// from the target, so the object moves 8 units closer.
			targetPosition = this.Target.position + this.Distance * (gameObject.transform.position - this.Target.position).normalized;
			
			
			startTime = Time.realtimeSinceStartup;
			
			if( this.Duration == 0 ) {
				this.Duration = 1.0f;
			}
			
			lerping = true;
		}
	
		void LateUpdate () {
			if( lerping ) {
				
				float delta = Easing.EvalEasing( EasingType, (Time.realtimeSinceStartup-startTime)/Duration );
	
				gameObject.transform.position = initialPosition*(1.0f-delta) + targetPosition*delta;
				
				lerping = !( (Time.realtimeSinceStartup-startTime)/Duration >= 1 );
			}
		}
	}
}
