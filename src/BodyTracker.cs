/*
 * Base type for components that the body tracking system can reset on request.
 */
using UnityEngine;

public abstract class BodyTracker : UnityEngine.MonoBehaviour
{
    public abstract void ResetTracker();
}
