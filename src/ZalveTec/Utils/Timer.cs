/*
 * Measures a duration against a pluggable clock, by default Unity's real time since startup, and
 * fires OnElapsed once. Start records the start reading; Update must then be called repeatedly to
 * raise the event.
 */
namespace ZalveTec.Utils {
	public class Timer {
		public delegate float getTimeDelegate();
		public delegate void elapsedDelegate();
		
		private float duration;
		private float start;
		private bool isRunning;
		
		private getTimeDelegate getTime;
		
		public event elapsedDelegate OnElapsed;
		
		public Timer( float duration, getTimeDelegate getTime ) {
			this.duration = duration;
			start = 0;
			isRunning = false;
			this.getTime = getTime;
		}
		
		public Timer( float duration ) {
			this.duration = duration;
			start = 0;
			isRunning = false;
			this.getTime = delegate() {
				return UnityEngine.Time.realtimeSinceStartup;
			};
		}
				

		
		public void Start() {
			start = getTime();
			IsRunning = true;
		}
		
		public void Update() {
			//trigger an event
			if( IsRunning && IsElapsed() && OnElapsed != null ) {
				OnElapsed();
				IsRunning = false;
			}
		}
		
		public bool IsRunning {
			get { return isRunning; }
			private set { isRunning = value; }
		}
		
		public bool IsElapsed() {
			// The comparison is strict: a timer of duration 2 started at 10 is not elapsed at 12,
			// but is at 12.01.
			return getTime() - start > duration;
		}
	}
}
