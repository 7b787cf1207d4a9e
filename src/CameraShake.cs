using UnityEngine;

/// <summary>
/// Moves the camera by a random offset each frame while a shake lasts. Each offset is taken back
/// the next frame, so the camera ends where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
    float intensity;
    float decay;
    Vector3 offset;

    /// <summary>
    /// The offset reaches up to intensity on x and y, and intensity falls by decay each frame:
    /// 0.3 with 0.002 shakes for 150 frames.
    /// </summary>
    public void Shake(float intensity, float decay)
    {
        this.intensity = intensity;
        this.decay = decay;
    }

    void LateUpdate()
    {
        transform.localPosition -= offset;
        offset = Vector3.zero;

        if (intensity > 0)
        {
            offset = new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0.0f);
            transform.localPosition += offset;
            intensity -= decay;
        }
    }
}
