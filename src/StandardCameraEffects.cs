using UnityEngine;

/// <summary>
/// The picture settings of a BasicCamera's view.
/// </summary>
public class StandardCameraEffects : MonoBehaviour
{
    /// <summary>
    /// Scales the rendered picture: 0 is black, 1 unchanged.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float brightness = 1.0f;
}
