// Stand-in for the Unity engine (not the real engine): UI, events and the event system; a Text prints each change on the console.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void RemoveListener(UnityAction call)
		{
			calls -= call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}

	public abstract class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call)
		{
			calls += call;
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			calls -= call;
		}

		public void Invoke(T0 arg0)
		{
			calls?.Invoke(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
	}

	/// <summary>The stand-in screen: every change of the text is printed as "[Text &lt;object name&gt;] &lt;text&gt;".</summary>
	public class Text : Graphic
	{
		string shown = "";

		public string text
		{
			get { return shown; }
			set
			{
				if (value == shown)
					return;
				shown = value;
				Console.WriteLine("[Text " + gameObject.name + "] " + value);
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>A click runs onClick while the button is active, enabled and interactable.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy && interactable)
				onClick.Invoke();
		}
	}

	/// <summary>
	/// Its own RectTransform is the view. A drag moves the content by the pointer's delta along the
	/// allowed axes and raises onValueChanged with the new normalized position.
	/// </summary>
	public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		/// <summary>0 at the content's left or bottom edge, 1 at its right or top edge.</summary>
		public Vector2 normalizedPosition
		{
			get
			{
				RectTransform view = (RectTransform)transform;
				Rect contentRect = content.rect;
				Vector2 contentMin = contentRect.min + (Vector2)content.localPosition;
				Vector2 range = contentRect.size - view.rect.size;
				Vector2 offset = view.rect.min - contentMin;
				return new Vector2(range.x == 0f ? 0f : offset.x / range.x, range.y == 0f ? 0f : offset.y / range.y);
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
		}

		public void OnDrag(PointerEventData eventData)
		{
			Vector2 delta = eventData.delta;
			if (!horizontal)
				delta.x = 0f;
			if (!vertical)
				delta.y = 0f;
			content.anchoredPosition += delta;
			onValueChanged.Invoke(normalizedPosition);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 delta;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public abstract class BaseInputModule : MonoBehaviour
	{
	}

	public class StandaloneInputModule : BaseInputModule
	{
	}

	public class TouchInputModule : BaseInputModule
	{
	}

	/// <summary>
	/// The last enabled event system is current. Its input module is the first enabled one on its
	/// object, chosen each frame and by UpdateModules.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }
		public BaseInputModule currentInputModule { get; private set; }

		void OnEnable()
		{
			current = this;
		}

		void OnDisable()
		{
			if (current == this)
				current = null;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		public void UpdateModules()
		{
			currentInputModule = Array.Find(GetComponents<BaseInputModule>(), module => module.enabled);
		}

		internal override void EngineFrame(float dt)
		{
			UpdateModules();
		}
	}
}
