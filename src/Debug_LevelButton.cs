/*
 * Button that starts a chosen level. Awake hooks the button's click to OnClick, and OnClick hands
 * LevelPrefab to the registered level loader system before loading the in-game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using ZalveTec.Systems;

[RequireComponent(typeof(Button))]
public class Debug_LevelButton : MonoBehaviour, CBComponent<LevelLoaderSystem> {

    public Level LevelPrefab;

    LevelLoaderSystem LLSystem;

    public void RegisterSystem(LevelLoaderSystem System)
    {
        LLSystem = System;
    }

    void Awake()
    {
        var button = gameObject.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(() =>
                {
                    OnClick();
                });
        }
    }

    public void OnClick()
    {
        // RegisterSystem must have run first; otherwise the click only logs an error and no scene
        // loads.
        if (LLSystem != null)
        {
            LLSystem.LevelPrefab = LevelPrefab;
            SystemManager.LoadLevel("03_ingame");
        }
        else
        {
            Debug.LogError("LevelLoaderSystem not found!");
        }
    }
}
