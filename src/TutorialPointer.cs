/*
 * Places a tutorial pointer at a target's world position and rotation and plays a stored animation
 * state. SetAnimation only records the id, and PlayAnimation later passes it to the Animator.
 */
using System;
using UnityEngine;
using ZalveTec.uSCL;

public class TutorialPointer : MonoBehaviour
{
    public Animator PointerAnimator;

    [ReadOnly]
    public String AnimationId;

    public SCLBaseAction ShowAction;
    public SCLBaseAction HideAction;

    /// <summary>
    /// Copies position and rotation only, so scale is left as it is.
    /// </summary>
    public void SetTransform(Transform setTo)
    {
        this.transform.position = setTo.position;
        this.transform.rotation = setTo.rotation;
    }

    public void SetAnimation(string animationId)
    {
        this.AnimationId = animationId;
    }

    [ExposeMethod]
    public void PlayAnimation()
    {
        this.PointerAnimator.Play(this.AnimationId);
    }
}
