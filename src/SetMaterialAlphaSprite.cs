using UnityEngine;

/// <summary>
/// A sprite over the view whose alpha darkens it: CBOVRCamera sets 1 - brightness.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SetMaterialAlphaSprite : MonoBehaviour
{
	public void SetBrightness (float alpha)
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}
