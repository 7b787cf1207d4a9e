/*
 * Opens a tutorial box of BoxSize showing the localised text for TextKey, then, with Wait set,
 * finishes once the box's show action is inactive. The localisation system arrives through
 * RegisterSystem and the level through Awake. Enter uses both and keeps the box that the view
 * reports as active after opening.
 */
using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.Localisation;
using ZalveTec.Systems;

[SCLCommandCategory("Break-A-Brick Tutorial")]
public class ShowTutorialBox : SCLCommand, CBComponent<LocalisationSystem> {

    public LocalisationDatabase.KeyData TextKey;
    public TutorialBoxSize BoxSize;
    public bool Wait;

    TutorialBox Box;
    LevelShared LevelShared;
    LocalisationSystem locaSystem;

    public void RegisterSystem(LocalisationSystem System)
    {
        locaSystem = System;
    }

    void Awake()
    {
        LevelShared = FindObjectOfType<LevelShared>();
        if (LevelShared == null)
        {
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
        }
    }

    public override bool IsDone()
    {
        if (Wait && Box != null)
        {
            return !Box.ShowAction.isActive();
        }

        return true;
    }

    public override void Enter()
    {
        if (LevelShared != null)
        {
            LocalisationData localisationData = locaSystem.Manager.GetData(TextKey);
            string localisedString = localisationData.GetText();
            LevelShared.TutorialView.OpenBox(BoxSize, localisedString);
            // Read after OpenBox so that Box is the newly opened one IsDone watches.
            Box = LevelShared.TutorialView.ActiveBox;
        }
    }

    public override string StringDescription()
    {
        // With no key set, the description reads like: Show '<size>' Tutorialbox displaying
        // '[empty]'.
        string key = "[empty]";
        if (TextKey != null)
        {
            key = TextKey.key;
        }
        string description = "Show '" + BoxSize + "' Tutorialbox displaying '" + key + "'";

        if (Wait)
        {
            description += " and wait";
        }

        return description;
    }
}
