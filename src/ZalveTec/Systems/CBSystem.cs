/*
 * Abstract base for systems that sit on a SystemManager's GameObject. InitSystem stores the
 * manager in the protected main field, and overrides call base to keep it set. The scene hooks and
 * UpdateSystem are empty virtuals for subclasses. Two obsolete helpers find MonoBehaviours that
 * are CBComponent<T> and register this system with each.
 */
using System;

using System.Reflection;
using UnityEngine;

namespace ZalveTec.Systems
{
    [RequireComponent(typeof(SystemManager))]
    public abstract class CBSystem : MonoBehaviour
    {
        protected SystemManager main;

        public virtual void InitSystem(SystemManager main)
        {
            this.main = main;
        }

        public virtual void AtSceneSetup()
        {
        }

        public virtual void AtBeginningOfScene()
        {
        }

        public virtual void AtEndOfScene()
        {
        }

        public virtual void UpdateSystem(float dt)
        {
        }

        [Obsolete("InitComponents is obsolete.")]
        protected void InitComponents<T>() where T : CBSystem
        {
            // Find all CBComponent<T>
            MonoBehaviour[] objects = FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[];

            foreach (MonoBehaviour systemObj in objects)
            {
                // Matches only types assignable to CBComponent<T> for this exact T; `this as T`
                // yields null if this system is not a T.
                if (typeof(CBComponent<T>).IsAssignableFrom(systemObj.GetType()))
                {
                    CBComponent<T> component = systemObj as CBComponent<T>;
                    component.RegisterSystem(this as T);
                }
            }
        }

        [Obsolete("InitGameObject is obsolete.")]
        protected void InitGameObject<T>(GameObject gameObjectRoot) where T : CBSystem
        {
            // Find all CBComponent<T>
            MonoBehaviour[] objects = gameObjectRoot.GetComponentsInChildren<MonoBehaviour>();

            Debug.Log(objects.Length);
            foreach (MonoBehaviour systemObj in objects)
            {
                Debug.Log(systemObj.name);
                if (typeof(CBComponent<T>).IsAssignableFrom(systemObj.GetType()))
                {
                    CBComponent<T> component = systemObj as CBComponent<T>;
                    component.RegisterSystem(this as T);
                }
            }

        }
    }

}
