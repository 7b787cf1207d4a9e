using UnityEngine;

using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    /// <summary>
    /// One player preference, saved under the asset's name. Default gives its type and its value
    /// until one is saved.
    /// </summary>
    public class PlayerPrefsEntryRef : ScriptableObject
    {
        public Value Default;
    }
}
