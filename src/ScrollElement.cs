/*
 * Forwards drag events from a child element to the scroll target assigned to it, so that dragging
 * the element scrolls the outer view. IgnorePointerUp is set to true from the start of a drag
 * until its end.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollElement : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
	[ReadOnly]
	public ScrollTarget
		ScrollTarget;
	[ReadOnly]
	public bool
		IgnorePointerUp = false;

	#region IBeginDragHandler implementation
	
	public void OnBeginDrag (PointerEventData eventData)
	{
		// The target stays unassigned until a ScrollTarget above it runs Start, so drags before
		// that are dropped.
		if (ScrollTarget != null) {
			IgnorePointerUp = true;
			ScrollTarget.BeginDrag (eventData);
		}
	}
	
	#endregion

	#region IEndDragHandler implementation
	
	public void OnEndDrag (PointerEventData eventData)
	{
		if (ScrollTarget != null) {
			IgnorePointerUp = false;
			ScrollTarget.EndDrag (eventData);
		}
	}
	
	#endregion

	#region IDragHandler implementation
	
	public void OnDrag (PointerEventData eventData)
	{
		if (ScrollTarget != null) {
			ScrollTarget.Drag (eventData);
		}
	}
	
	#endregion
}
