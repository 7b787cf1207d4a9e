/*
 * Keeps a UI Text showing the localised string for one key, optionally forced to lower or upper
 * case. Registering with the localisation system hooks UpdateText to language changes and fills
 * the text at once, and OnDestroy unhooks it. UpdateText does nothing until a system is
 * registered, and it looks up the Text component on first use.
 */
using UnityEngine.UI;
using ZalveTec.Systems;

[UnityEngine.RequireComponent(typeof(UnityEngine.UI.Text))]
public class LocalisedUIText : UnityEngine.MonoBehaviour, CBComponent<LocalisationSystem> {

    public ZalveTec.Localisation.LocalisationDatabase.KeyData Key;
    public TextTransform Transform;

    private LocalisationSystem localizationSystem;
    private UnityEngine.UI.Text text;
    
    public void RegisterSystem(LocalisationSystem System) {
        localizationSystem = System;
        localizationSystem.RegisterOnLanguageChangedCallback(this.UpdateText);
        this.UpdateText();
    }

    /// <summary>
    /// Without a registered system there is no callback to remove.
    /// </summary>
    void OnDestroy() {
        if(localizationSystem != null)
            localizationSystem.DeregisterOnLanguageChangedCallback(this.UpdateText);
    }

    public void UpdateText() {
      
        if(localizationSystem == null) {
            return;
        }

        if(text == null) {
            text = this.gameObject.GetComponent<Text>();
        }

        string newText = localizationSystem.Manager
            .GetData(Key)
            .GetText();
        
        // Any other Transform value leaves the text exactly as returned.
        switch (Transform)
        {
            case TextTransform.Lowercase:
                newText = newText.ToLower(); break;
            case TextTransform.Uppercase:
                newText = newText.ToUpper(); break;
        }
        text.text = newText;
    }
}
