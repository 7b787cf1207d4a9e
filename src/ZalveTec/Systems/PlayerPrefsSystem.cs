using System.Collections.Generic;
using UnityEngine;

using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    /// <summary>
    /// Typed player preferences over PlayerPrefs, declared by the entry and pool assets in Entries
    /// and Pools. Setters only stage a value; SavePlayerPrefs persists every staged value.
    /// </summary>
    public class PlayerPrefsSystem : CBSystem
    {
        public delegate void PlayerPrefsLoadDelegate();

        public List<PlayerPrefsEntryRef> Entries = new List<PlayerPrefsEntryRef>();
        public List<PlayerPrefsPoolRef> Pools = new List<PlayerPrefsPoolRef>();

        /// <summary>
        /// Every declared entry name, pool entries included, with its default.
        /// </summary>
        Dictionary<string, Value> defaults = new Dictionary<string, Value>();

        PlayerPrefsLoadDelegate onLoad;

        public override void InitSystem(SystemManager main)
        {
            base.InitSystem(main);

            foreach (PlayerPrefsEntryRef entry in this.Entries)
            {
                this.defaults[entry.name] = entry.Default;
            }

            foreach (PlayerPrefsPoolRef poolRef in this.Pools)
            {
                PlayerPrefsPool pool = new PlayerPrefsPool(poolRef);
                for (int i = 0; i < pool.Length; i++)
                {
                    this.defaults[pool.GetEntryName(i)] = poolRef.Default;
                }
            }
        }

        /// <summary>
        /// Loads at each scene setup; the first comes after every system's InitSystem, so their load
        /// callbacks are registered by then.
        /// </summary>
        public override void AtSceneSetup()
        {
            this.LoadPlayerPrefs();
        }

        /// <summary>
        /// Entries that were never saved take their defaults; then every load callback runs.
        /// </summary>
        public void LoadPlayerPrefs()
        {
            foreach (KeyValuePair<string, Value> entry in this.defaults)
            {
                if (!PlayerPrefs.HasKey(entry.Key))
                {
                    this.SetValue(entry.Key, entry.Value);
                }
            }

            if (this.onLoad != null)
            {
                this.onLoad();
            }
        }

        public void SavePlayerPrefs()
        {
            PlayerPrefs.Save();
        }

        public void RegisterOnPlayerPrefsLoadCallback(PlayerPrefsLoadDelegate callback)
        {
            this.onLoad += callback;
        }

        public void DeregisterOnPlayerPrefsLoadCallback(PlayerPrefsLoadDelegate callback)
        {
            this.onLoad -= callback;
        }

        public PlayerPrefsPool GetPool(string name)
        {
            return new PlayerPrefsPool(this.Pools.Find(pool => pool.name == name));
        }

        /// <summary>
        /// Bools are kept as the ints 1 and 0.
        /// </summary>
        public bool GetBool(string name)
        {
            return PlayerPrefs.GetInt(name) != 0;
        }

        public int GetInt(string name)
        {
            return PlayerPrefs.GetInt(name);
        }

        public float GetFloat(string name)
        {
            return PlayerPrefs.GetFloat(name);
        }

        public string GetString(string name)
        {
            return PlayerPrefs.GetString(name);
        }

        public void SetBool(string name, bool value)
        {
            PlayerPrefs.SetInt(name, value ? 1 : 0);
        }

        public void SetInt(string name, int value)
        {
            PlayerPrefs.SetInt(name, value);
        }

        public void SetFloat(string name, float value)
        {
            PlayerPrefs.SetFloat(name, value);
        }

        public void SetString(string name, string value)
        {
            PlayerPrefs.SetString(name, value);
        }

        /// <summary>
        /// Reads the entry as the type it was declared with.
        /// </summary>
        public Value GetValue(string name)
        {
            switch (this.defaults[name].VType)
            {
                case ValueType.Bool:
                    return new Value(this.GetBool(name));
                case ValueType.Int:
                    return new Value(this.GetInt(name));
                case ValueType.Float:
                    return new Value(this.GetFloat(name));
                default:
                    return new Value(this.GetString(name));
            }
        }

        /// <summary>
        /// Writes the value's field of the type the entry was declared with.
        /// </summary>
        public void SetValue(string name, Value value)
        {
            switch (this.defaults[name].VType)
            {
                case ValueType.Bool:
                    this.SetBool(name, value.BoolValue);
                    break;
                case ValueType.Int:
                    this.SetInt(name, value.IntValue);
                    break;
                case ValueType.Float:
                    this.SetFloat(name, value.FloatValue);
                    break;
                default:
                    this.SetString(name, value.StringValue);
                    break;
            }
        }
    }
}
