using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    /// <summary>
    /// The start: sits on the object that holds every CBSystem and keeps it across scene loads.
    /// Systems are initialised once; each scene start then sets them up, hands every
    /// CBComponent&lt;T&gt; of the scene (active or not) the system of type T and begins the scene.
    /// </summary>
    public class SystemManager : MonoBehaviour
    {
        static SystemManager instance;

        CBSystem[] systems;

        /// <summary>
        /// RegisterSystem of CBComponent&lt;T&gt; for the type T of the system at the same index.
        /// </summary>
        MethodInfo[] registerMethods;

        bool started;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

            this.systems = this.GetComponents<CBSystem>();
            this.registerMethods = new MethodInfo[this.systems.Length];
            for (int i = 0; i < this.systems.Length; i++)
            {
                this.registerMethods[i] = typeof(CBComponent<>).MakeGenericType(this.systems[i].GetType()).GetMethod("RegisterSystem");
            }
        }

        /// <summary>
        /// The first scene starts here, after every Awake of the scene.
        /// </summary>
        void Start()
        {
            foreach (CBSystem system in this.systems)
            {
                system.InitSystem(this);
            }

            this.started = true;
            this.StartScene();
        }

        /// <summary>
        /// Later scenes start here; a scene loaded before the manager started is left to Start.
        /// </summary>
        void OnLevelWasLoaded(int level)
        {
            if (this.started)
            {
                this.StartScene();
            }
        }

        void Update()
        {
            CBInput.Update();

            foreach (CBSystem system in this.systems)
            {
                system.UpdateSystem(Time.deltaTime);
            }
        }

        void StartScene()
        {
            foreach (CBSystem system in this.systems)
            {
                system.AtSceneSetup();
            }

            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                this.RegisterComponents(root);
            }

            foreach (CBSystem system in this.systems)
            {
                system.AtBeginningOfScene();
            }
        }

        void RegisterComponents(GameObject root)
        {
            foreach (MonoBehaviour component in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                for (int i = 0; i < this.systems.Length; i++)
                {
                    if (this.registerMethods[i].DeclaringType.IsInstanceOfType(component))
                    {
                        this.registerMethods[i].Invoke(component, new object[] { this.systems[i] });
                    }
                }
            }
        }

        /// <summary>
        /// Ends the scene for every system and loads the next; it starts once loaded.
        /// </summary>
        public static void LoadLevel(string name)
        {
            foreach (CBSystem system in instance.systems)
            {
                system.AtEndOfScene();
            }

            SceneManager.LoadScene(name);
        }

        /// <summary>
        /// Instantiates the prefab and hands the copy's components their systems.
        /// </summary>
        public static T InstantiateGameObject<T>(T prefab) where T : Component
        {
            T copy = Instantiate(prefab);
            instance.RegisterComponents(copy.gameObject);
            return copy;
        }

        public static void ActivateGameObject(GameObject go)
        {
            go.SetActive(true);
        }

        public static void DeactivateGameObject(GameObject go)
        {
            go.SetActive(false);
        }
    }
}
