/*
 * On Start, links every ScrollElement beneath it to itself, then relays their drag begin, move and
 * end events to its ScrollRect, so content dragged on child elements scrolls the view. With no
 * ScrollRect set, the events are dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollTarget : MonoBehaviour
{
	public ScrollRect
		ScrollRect;

	private void Start ()
	{
		ScrollElement[] ScrollElements = GetComponentsInChildren<ScrollElement> ();

		foreach (ScrollElement ScrollElement in ScrollElements) {
			ScrollElement.ScrollTarget = this;
		}
	}

	public void BeginDrag (UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (ScrollRect != null) {
			ScrollRect.OnBeginDrag (eventData);
		}
	}

	public void Drag (UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (ScrollRect != null) {
			ScrollRect.OnDrag (eventData);
		}
	}

	public void EndDrag (UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (ScrollRect != null) {
			ScrollRect.OnEndDrag (eventData);
		}
	}
}
