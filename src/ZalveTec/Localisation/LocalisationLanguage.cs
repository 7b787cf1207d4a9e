/*
 * An asset holding one language's texts and speech clip paths by key, with defaults for keys that
 * are missing. OnEnable fills in empty lists and builds lookup dictionaries from them, so later
 * edits to the lists are not seen by lookups. GetText and GetSpeech log a warning and return the
 * default when a key is missing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZalveTec.Localisation
{
    public class LocalisationLanguage : ScriptableObject
    {
        [System.Serializable]
        public class TextData
        {
            public string key;
            public string text;
        }

        [System.Serializable]
        public class SpeechData
        {
            public string key;
            public string path;
        }

        public string DefaultText;
        public AudioClip DefaultSpeech;
        public bool HasSpeech;
        public bool HasLipSync;
        public List<TextData> Text;
        public List<SpeechData> Speech;

        private Dictionary<string, TextData> CachedTexts;
        private Dictionary<string, SpeechData> CachedSpeech;

        void OnEnable()
        {
            if (Text == null)
            {
                Text = new List<TextData>();
            }
            if (Speech == null)
            {
                Speech = new List<SpeechData>();
            }

            CachedTexts = new Dictionary<string, TextData>();
            CachedSpeech = new Dictionary<string, SpeechData>();

            foreach (TextData textData in Text)
            {
                // Dictionary.Add throws on a repeated key, so each key may appear only once per
                // list.
                CachedTexts.Add(textData.key, textData);
            }
            foreach (SpeechData speechData in Speech)
            {
                CachedSpeech.Add(speechData.key, speechData);
            }
        }

        public string GetText(string key)
        {
            if (CachedTexts.ContainsKey(key))
            {
                return CachedTexts[key].text;
            }

            Debug.LogWarning("Text ( " + key + " ) in language ( " + name + " ) not found.");
            return DefaultText;
        }

        public AudioClip GetSpeech(string key)
        {
            // The clip is loaded from Resources by path on every call. A missing key, HasSpeech
            // being off or a failed load all give DefaultSpeech.
            if (HasSpeech && CachedSpeech.ContainsKey(key))
            {
                AudioClip clip = Resources.Load<AudioClip>(CachedSpeech[key].path);
                if (clip != null)
                {
                    return clip;
                }
            }

            Debug.LogWarning("Speech ( " + key + " ) in language ( " + name + " ) not found.");
            return DefaultSpeech;
        }
    }
}
