/*
 * Holds the references a level scene shares and routes scene-wide events. Awake keeps the screen
 * on and hands this object to the game logic, pause view and result view, then has the logic
 * gather its components. The pause and audio systems arrive through RegisterSystem. Each
 * navigation event clears music effects and runs its action unless that action is already running.
 * The back button toggles pause together with the pause view's fade. Losing focus or the app being
 * paused drives that same toggle from a coroutine until the game is paused.
 */
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.uSCL;
using UnityEngine;
using UnityEngine.UI;

public class LevelShared : MonoBehaviour, CBComponent<AudioSystem>, CBComponent<PauseSystem> 
{
    [ReadOnly]
    public LevelActions Actions;

    [ReadOnly]
    public Level RunningLevel;

    public BrickTypePrefabMap TypePrefabMap;

    public GameLogic Logic;

    public MapLayout Layout;

    public Image Background;

    public SCLBaseAction StartGameAction;
    public SCLBaseAction PrepareCountdownAction;
    public SCLBaseAction CountdownAction;
    public SCLBaseAction BackToWorldMapAction;
    public SCLBaseAction RestartLevelAction;
    public SCLBaseAction StartNextLevelAction;

    public TutorialView TutorialView;
    public PauseView PauseView;
    public ResultView ResultView;

    public Ship Ship;

    [ReadOnly]
    public ResultMVC ResultMVC;

    public ScoreUICollection ScoreUI;

    private PauseSystem pauseSystem;

    private AudioSystem audioSystem;

    public void RegisterSystem(PauseSystem System)
    {
        pauseSystem = System;
    }

    public void RegisterSystem(AudioSystem System)
    {
        audioSystem = System;
    }

    private void Awake()
    {
        // The screen stays on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Logic.LevelShared = this;
        Logic.GatherComponents();
        PauseView.LevelShared = this;
        ResultView.LevelShared = this;
    }

    public void SetBackground(Sprite background)
    {
        // The background image is optional. When it is null, the sprite is ignored.
        if (Background != null)
        {
            Background.sprite = background;
        }
    }


    public void StartGame()
    {
        if (!StartGameAction.isActive())
        {
            StartGameAction.Execute();
        }
    }

    public void ProcessBackToWorldMapEvent()
    {
        // The action is skipped while it runs, so repeated taps neither restart the transition nor
        // clear music effects again.
        if (BackToWorldMapAction.isActive() == false)
        {
            audioSystem.ClearMusicEffects();
            BackToWorldMapAction.Execute();
        }
    }

    public void ProcessRestartLevelEvent()
    {
        if (RestartLevelAction.isActive() == false)
        {
            audioSystem.ClearMusicEffects();
            RestartLevelAction.Execute();
        }
    }

    public void ProcessStartNextLevelEvent()
    {
        if (StartNextLevelAction.isActive() == false)
        {
            audioSystem.ClearMusicEffects();
            StartNextLevelAction.Execute();
        }
    }

    [ExposeMethod]
    public void ProcessBackButtonEvent()
    {
        var visibilityController = PauseView.VisibilityController;
        if (pauseSystem.IsPaused() == false)
        {
            // Pausing requires pause not to be blocked and the view to be fully hidden. Resuming
            // requires the view to be fully shown. A tap during a fade therefore does nothing.
            if (pauseSystem.PauseBlocked == false && visibilityController.State == VisibilityState.Hidden)
            {
                pauseSystem.PauseGame();
                visibilityController.FadeIn();
            }
        }
        else
        {
            if (visibilityController.State == VisibilityState.Shown)
            {
                pauseSystem.ResumeGame();
                visibilityController.FadeOut();
            }
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            // Focus loss only ever pauses. If the game is already paused, the coroutine ends at
            // once.
            StartCoroutine(ForcePause());
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            StartCoroutine(ForcePause());
        }
    }

    private System.Collections.IEnumerator ForcePause()
    {
        // Retries once per frame because ProcessBackButtonEvent does nothing while pause is
        // blocked or the view is mid-fade. While pause stays blocked, the loop keeps running.
        while (!pauseSystem.IsPaused())
        {
            ProcessBackButtonEvent();
            yield return false;
        }
        yield return true;
    }
}
