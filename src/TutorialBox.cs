/*
 * Wraps a tutorial box's text field and its paired show/hide, tick/untick and proceed/unproceed
 * actions. Each method just runs its matching action, so other scripts can drive the box step by
 * step.
 */
using UnityEngine;
using UnityEngine.UI;
using ZalveTec.uSCL;
using System;

public class TutorialBox : MonoBehaviour
{
    public Text TextField;

    public SCLBaseAction ShowAction;
    public SCLBaseAction HideAction;

    public SCLBaseAction TickAction;
    public SCLBaseAction UntickAction;

    public SCLBaseAction ProceedAction;
    public SCLBaseAction UnproceedAction;

    public void SetText(string text)
    {
        this.TextField.text = text;
    }

    /// <summary>
    /// This empties the text without hiding the box; Show and Hide control visibility.
    /// </summary>
    public void CleanText()
    {
        this.TextField.text = String.Empty;
    }

    public void Show()
    {
        this.ShowAction.Execute();
    }

    public void Hide()
    {
        this.HideAction.Execute();
    }

    public void Tick()
    {
        this.TickAction.Execute();
    }

    public void Untick()
    {
        this.UntickAction.Execute();
    }

    public void Proceed()
    {
        this.ProceedAction.Execute();
    }

    public void Unproceed()
    {
        this.UnproceedAction.Execute();
    }
}
