using UnityEngine;

using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    /// <summary>
    /// Length player preferences of one type under the asset's name, one per index; Default gives
    /// their type and their value until one is saved.
    /// </summary>
    public class PlayerPrefsPoolRef : ScriptableObject
    {
        public int Length;
        public Value Default;
    }
}
