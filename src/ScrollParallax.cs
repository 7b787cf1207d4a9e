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
	}
}
