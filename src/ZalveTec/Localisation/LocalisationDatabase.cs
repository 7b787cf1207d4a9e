/*
 * An asset that lists the languages and text keys of the localisation set, along with the default
 * language and data paths. OnEnable replaces missing lists with empty ones, so a freshly loaded
 * asset always has both lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZalveTec.Localisation
{
     public class LocalisationDatabase : ScriptableObject
     {
        [System.Serializable]
        public class KeyData
        {
            public string key;
            public string comment;

            public override string ToString()
            {
                return key;
            }

            /// <summary>
            /// Two KeyData are equal when their key strings match. Any other type falls back to
            /// reference equality, and a null argument throws.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj.GetType() == typeof(LocalisationDatabase.KeyData)){
                    KeyData o = (KeyData)obj;
                    return o.key == this.key;
                }
                return base.Equals(obj);
            }

            /// <summary>
            /// Hashing the key keeps equal KeyData in the same bucket; a null key throws.
            /// </summary>
            public override int GetHashCode()
            {
                return key.GetHashCode();
            }
        }

        public bool UseAssetBundles;
        public string DataPath;
        public string AssetBundlePath;
        public string DefaultLanguage;
        public List<string> Languages;
        public List<KeyData> Keys;

        void OnEnable()
        {
            if (Languages == null)
            {
                Languages = new List<string>();
            }
            if (Keys == null)
            {
                Keys = new List<KeyData>();
            }
        }
    }
}
