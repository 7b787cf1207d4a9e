using UnityEngine;

/// <summary>
/// A force-feedback motor for one body part; HapticsSystem calls UpdateVibration once a frame.
/// </summary>
public abstract class Actuator : MonoBehaviour
{
    public abstract void SetVibration(float intensity, float duration);

    public abstract void UpdateVibration();
}
