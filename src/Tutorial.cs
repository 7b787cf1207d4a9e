/*
 * Starts a tutorial by running its configured start action.
 */
using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.Utils;

public class Tutorial : MonoBehaviour
{
    public SCLBaseAction StartAction;

    public void StartTutorial()
    {
        this.StartAction.Execute();
    }
}
