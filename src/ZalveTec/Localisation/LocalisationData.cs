/*
 * Holds one localised entry as the manager's lookup assembles it: its key, text, speech clip and
 * lip-sync table. The getters return the stored values unchanged. Lip-sync data is null when none
 * was found or the language lacks speech or lip sync.
 */
using UnityEngine;


namespace ZalveTec.Localisation
{
    public class LocalisationData
    {
        private string textId;
        private string text;
        private AudioClip audio;
        private TextAsset lipSync;

        public LocalisationData(string textId, string text, AudioClip audioClip, TextAsset lipSyncData)
        {
            this.textId = textId;
            this.text = text;
            this.audio = audioClip;
            this.lipSync = lipSyncData;
        }

        public string GetId()
        {
            return textId;
        }

        public string GetText()
        {
            return text;
        }

        public AudioClip GetSpeech()
        {
            return audio;
        }

        public TextAsset GetLipSync()
        {
            return lipSync;
        }
    }
}
