/*
 * Drives one sideways drag through a ScrollElement into its target's ScrollRect, then checks how
 * ScrollParallax moves each element by the content's shift times that element's factor. The scene
 * is built inside Scl.Scene. An element parented after that gets the same drag but must add
 * nothing. The drag delta of (-40, 10) moves the content to (-40, 0) because vertical scrolling is
 * off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScrollTests
{
	[Fact]
	public void Job22_Scrolling()
	{
		ScrollRect scroll = null;
		ScrollElement element = null, late = null;
		ScrollParallaxElement near = null, far = null;
		Scl.Scene(() =>
		{
			// A view 100 wide over content 300 wide that scrolls sideways only.
			GameObject view = new GameObject("View");
			view.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
			ScrollParallax parallax = view.AddComponent<ScrollParallax>();
			scroll = view.GetComponent<ScrollRect>();
			scroll.vertical = false;
			scroll.content = new GameObject("Content").AddComponent<RectTransform>();
			scroll.content.SetParent(view.transform, false);
			scroll.content.sizeDelta = new Vector2(300, 100);
			near = new GameObject("Near").AddComponent<ScrollParallaxElement>();
			near.Factor = new Vector2(0.5f, 0);
			far = new GameObject("Far").AddComponent<ScrollParallaxElement>();
			// Far's y factor is 1, yet its y stays at 30, because the content never moves
			// vertically.
			far.Factor = new Vector2(2, 1);
			far.transform.localPosition = new Vector3(10, 30, 0);
			parallax.Elements = new[] { near, far };

			ScrollTarget target = new GameObject("Target").AddComponent<ScrollTarget>();
			target.ScrollRect = scroll;
			element = new GameObject("Element").AddComponent<ScrollElement>();
			element.transform.SetParent(target.transform, false);
		});
		// An element added after the target started is not linked.
		late = new GameObject("Late").AddComponent<ScrollElement>();
		late.transform.SetParent(element.transform.parent, false);

		PointerEventData drag = new PointerEventData(null) { delta = new Vector2(-40, 10) };
		element.OnBeginDrag(drag);
		// The flag is raised at begin-drag and lowered again at end-drag.
		Assert.True(element.IgnorePointerUp);
		element.OnDrag(drag);
		// Late gets the same delta, yet the content ends at -40 and not -80, so its drag is not
		// passed on.
		late.OnDrag(drag);
		element.OnEndDrag(drag);
		Assert.False(element.IgnorePointerUp);

		Assert.Equal(new Vector2(-40, 0), scroll.content.anchoredPosition);
		// Near starts at the origin: 0.5 × -40 = -20. Far starts at (10, 30): 10 + 2 × -40 = -70
		// on x.
		Assert.Equal(new Vector3(-20, 0, 0), near.transform.localPosition);
		// Each element moves from where its layout placed it.
		Assert.Equal(new Vector3(-70, 30, 0), far.transform.localPosition);
	}
}
