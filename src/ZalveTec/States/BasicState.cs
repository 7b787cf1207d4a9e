/*
 * Do-nothing IState base: Enter, Update and Exit are empty and isDone always reports false until a
 * subclass overrides it.
 */
using UnityEngine;

namespace ZalveTec.States
{
    public class BasicState: ZalveTec.Utils.IState
    {
        public BasicState()
        {
        }

        public virtual void Enter()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual bool isDone()
        {
            return false;
        }
    }
}
