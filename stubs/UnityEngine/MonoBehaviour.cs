// Stand-in for the Unity engine (not the real engine): MonoBehaviour with coroutines and Invoke, and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!this.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + this.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineHost.routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) => this.StartCoroutine((IEnumerator)this.Send(methodName));

        /// <summary>
        /// Calls the method after the delay in game time; one that returns IEnumerator runs as a
        /// coroutine.
        /// </summary>
        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, Time.time + time));
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// A running routine: any yielded value waits a frame, WaitForSeconds waits game time,
    /// WaitForEndOfFrame waits for the frame's end, and a yielded routine or Coroutine runs to its
    /// end first.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private Coroutine waitFor;
        private float resumeAt;
        private int frame;
        private bool endOfFrame, done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.stack.Push(routine);
        }

        internal bool Ready(bool atEndOfFrame) => atEndOfFrame ? this.endOfFrame
            : !this.endOfFrame && this.frame != Time.frameCount && Time.time >= this.resumeAt && (this.waitFor == null || this.waitFor.done);

        internal void Step()
        {
            this.frame = Time.frameCount;
            this.endOfFrame = false;
            this.waitFor = null;
            while (this.stack.Count > 0)
            {
                IEnumerator top = this.stack.Peek();
                if (!top.MoveNext())
                {
                    this.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        this.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        this.waitFor = other;
                        break;
                    case WaitForSeconds wait:
                        this.resumeAt = Time.time + wait.seconds;
                        break;
                    case WaitForEndOfFrame _:
                        this.endOfFrame = true;
                        break;
                }
                return;
            }
            this.done = true;
            EngineHost.routines.Remove(this);
        }
    }
}
