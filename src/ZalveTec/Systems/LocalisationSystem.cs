/*
 * A scene system that exposes the shared localisation manager and keeps the chosen language in
 * player prefs. At init it waits for player prefs to load, applies the saved language once, then
 * unhooks itself. ChangeLanguage applies a new language and saves it. At scene end it clears every
 * language-changed listener on the shared manager.
 */
using System.Collections.Generic;

using UnityEngine;

using ZalveTec.Localisation;

namespace ZalveTec.Systems {

    public class LocalisationSystem : CBSystem {

        public PlayerPrefsSystem PlayerPrefsSystem;
        public PlayerPrefsEntryRef CurrentLanguagePref;
        
        public LocalisationManager Manager {
            get {
                return LocalisationManager.Instance;
            }
        }

        public override void InitSystem(SystemManager main) {
            base.InitSystem(main);

            if(PlayerPrefsSystem != null) {
                PlayerPrefsSystem.RegisterOnPlayerPrefsLoadCallback(SetLanguageToPlayerPref);
            }
        }

        void SetLanguageToPlayerPref() {
            if(PlayerPrefsSystem != null) {
                // Deregistering first means the saved language is applied only once for this
                // registration.
                PlayerPrefsSystem.DeregisterOnPlayerPrefsLoadCallback(SetLanguageToPlayerPref);

                string lang = PlayerPrefsSystem.GetString(CurrentLanguagePref.name);
                // A saved value that is not in the database's language list leaves the current
                // language unchanged.
                Manager.SetLanguage(lang);
            }
        }

        public override void AtEndOfScene() {
            Manager.ClearLanguageChangedListeners();
        }

        public void RegisterOnLanguageChangedCallback(
            LocalisationManager.LanguageChangedDelegate callback) {
            
            Manager.OnLanguageChanged += callback;
        }

        public void DeregisterOnLanguageChangedCallback(
            LocalisationManager.LanguageChangedDelegate callback) {
            
            Manager.OnLanguageChanged -= callback;
        }

        public List<string> GetAllLanguages() {
            return Manager.GetLanguages();
        }

        public string GetCurrentLanguage() {
            // This throws if no language has been set yet, because CurrentLanguage is then null.
            return Manager.CurrentLanguage.name;
        }

        public void ChangeLanguage(string newLanguage) {
            this.Manager.SetLanguage(newLanguage);

            // Without a prefs system the change still applies but is not saved.
            if(PlayerPrefsSystem != null) {
                PlayerPrefsSystem.SetString(
                    CurrentLanguagePref.name, 
                    newLanguage);

                PlayerPrefsSystem.SavePlayerPrefs();
            }
        }
    }
}
