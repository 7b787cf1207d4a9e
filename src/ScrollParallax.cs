using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollParallax : MonoBehaviour
{
	public ScrollParallaxElement[] Elements;

	[ReadOnly]
	public ScrollRect
		ScrollRect;

	private void Start ()
	{
		ScrollRect = gameObject.GetComponent<ScrollRect> ();
		ScrollRect.onValueChanged.AddListener (OnScroll);
	}

	/// <summary>
	/// Hands the content's position, not the normalised one the event gives, to every element.
	/// </summary>
	private void OnScroll (Vector2 normalizedPosition)
	{
		foreach (ScrollParallaxElement element in Elements) {
			element.Scroll (ScrollRect.content.anchoredPosition);
		}
	}
}
