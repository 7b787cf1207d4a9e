/*
 * Offsets its rectangle from the local position recorded on Awake by the scroll position, scaled
 * per axis by Factor. For example, a factor of (0.5, 0) with a scroll of (100, 40) moves it by 50
 * on x only.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class ScrollParallaxElement : MonoBehaviour
{
	public Vector2 Factor;

	[ReadOnly]
	public RectTransform
		RectTransform;

	[ReadOnly]
	public Vector2
		LockedPosition;

	private void Awake ()
	{
		RectTransform = GetComponent<RectTransform> ();
		LockedPosition = RectTransform.localPosition;
	}

	public void Scroll (Vector2 position)
	{
		Vector2 result = VectorExtension.Clone (position);
		result.Scale (Factor);

		RectTransform.localPosition = LockedPosition + result;
	}
}
