using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalveTec.LipSync
{
    /// <summary>
    /// Maps the phonemes of a lip-sync timing file to blend shapes of blendShapeMesh; several
    /// phonemes may share one blend shape.
    /// </summary>
    public class LipSyncModel : MonoBehaviour
    {
        [Serializable]
        public class PhonemeBlend
        {
            public string Phoneme;
            public int BlendShape;
        }

        public SkinnedMeshRenderer blendShapeMesh;
        public PhonemeBlend[] Phonemes;

        /// <summary>
        /// The blend-shape indices used, each once, in the order of Phonemes.
        /// </summary>
        public List<int> GetBlendList()
        {
            List<int> blends = new List<int>();
            foreach (PhonemeBlend phoneme in Phonemes)
            {
                if (!blends.Contains(phoneme.BlendShape))
                {
                    blends.Add(phoneme.BlendShape);
                }
            }
            return blends;
        }

        /// <summary>
        /// The position in GetBlendList of the phoneme's blend shape.
        /// </summary>
        public int GetAdjustedBlend(string phoneme)
        {
            return GetBlendList().IndexOf(Array.Find(Phonemes, p => p.Phoneme == phoneme).BlendShape);
        }
    }
}
