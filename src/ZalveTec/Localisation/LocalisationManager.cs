/*
 * A process-wide singleton that loads the localisation database from Resources when first needed
 * and holds the current language asset. It raises an event when the language is set. GetData
 * resolves a key against the current language and falls back to the database's default language on
 * first use. It adds lip-sync data from a per-language folder when the language has both speech
 * and lip sync. All paths are relative to a Resources folder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZalveTec.Localisation
{
    public sealed class LocalisationManager
    {
        static readonly LocalisationManager instance = new LocalisationManager();

        public static readonly string DatabaseFile = "LocalisationBundles/LocalisationDatabase";
        /// <summary>
        /// Language assets load from LanguagePath/&lt;lang&gt;/&lt;lang&gt;, and lip-sync tables
        /// from LanguagePath/&lt;lang&gt;/LipSync/&lt;key&gt;.
        /// </summary>
        public static readonly string LanguagePath = "LocalisationBundles";
        public static readonly string SpeechDir = "Speech";
        public static readonly string LipSyncDir = "LipSync";

        private LocalisationDatabase database;
        private LocalisationLanguage language;

        public LocalisationLanguage CurrentLanguage
        {
            get { return language; }
        }

        public delegate void LanguageChangedDelegate();
        public event LanguageChangedDelegate OnLanguageChanged;

        private LocalisationManager()
        {
            database = null;

        }

        public static LocalisationManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void ClearLanguageChangedListeners()
        {
            // Removes every subscriber at once, including any that their owners never removed.
            OnLanguageChanged = null;
        }

        public List<string> GetLanguages()
        {
            LoadDatabase();
            return database.Languages;
        }


        public void SetLanguage(string language)
        {
            LoadDatabase();

            // An unknown language is ignored, so the current language stays and no event fires. A
            // known language whose asset fails to load leaves the language null and still raises
            // the event.
            if (database.Languages.Contains(language))
            {
                string languagePath = LanguagePath + "/" + language + "/" + language;
                this.language = Resources.Load<LocalisationLanguage>(languagePath);

                if (OnLanguageChanged != null)
                {
                    OnLanguageChanged();
                }
            }
        }

        public LocalisationData GetData(LocalisationDatabase.KeyData keyData)
        {
            LoadDatabase();

            if (language == null)
            {
                SetLanguage(database.DefaultLanguage);
            }

            // A null key is looked up as the empty string. That gives the language's default text
            // and speech unless an entry has an empty key.
            if (keyData == null)
            {
                return new LocalisationData(string.Empty, language.GetText(string.Empty), language.GetSpeech(string.Empty), null);
            }

            TextAsset lipSyncData = null;
            // Lip-sync data is looked for only when the language has speech and lip sync.
            if (language.HasSpeech && language.HasLipSync)
            {
                string lipPath = LanguagePath + "/" + language.name + "/" + LipSyncDir + "/" + keyData.key;
                lipSyncData = Resources.Load<TextAsset>(lipPath);
                if (lipSyncData == null)
                {
                    Debug.LogWarning("LipSyncData for ( " + keyData.key + ") in language ( " + language.name + " ) not found. Did you generate it?");
                }
            }

            return new LocalisationData(keyData.key, language.GetText(keyData.key), language.GetSpeech(keyData.key), lipSyncData);
        }

        private void LoadDatabase()
        {
            if (database == null)
            {
                database = Resources.Load<LocalisationDatabase>(DatabaseFile);
            }
        }
    }
}
