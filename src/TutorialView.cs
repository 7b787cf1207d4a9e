using UnityEngine;
using ZalveTec.uSCL;

/// <summary>
/// The tutorial's boxes of each size, its pointer and the brick it shows.
/// </summary>
public class TutorialView : MonoBehaviour
{
    /// <summary>
    /// One box per TutorialBoxSize, in its order.
    /// </summary>
    public TutorialBox[] Boxes;
    public TutorialPointer Pointer;

    public SCLBaseAction ShowBrickAction;
    public SCLBaseAction HideBrickAction;

    [ReadOnly]
    public TutorialBox ActiveBox;

    public void OpenBox(TutorialBoxSize size, string text)
    {
        ActiveBox = Boxes[(int)size];
        ActiveBox.SetText(text);
        ActiveBox.Show();
    }

    /// <summary>
    /// Does nothing when no box is open.
    /// </summary>
    public void HideBox()
    {
        if (ActiveBox != null)
        {
            ActiveBox.Hide();
            ActiveBox = null;
        }
    }
}
