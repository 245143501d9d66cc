// Stand-in for the Unity engine: UI parts, events and the event system's pointer data. The host
// calls the handlers as the event system would.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = Color.white;
		/// <summary>
		/// Here overrideSprite is a plain field, null until set, whereas Unity's getter falls back
		/// to sprite when no override is set.
		/// </summary>
		public Sprite sprite, overrideSprite;
		public bool raycastTarget = true;
	}

	public class Text : Behaviour { public string text; }

	public class Button : Behaviour {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public GameObject pointerDrag;
		public Vector2 position;
	}

	public interface IDropHandler { void OnDrop(PointerEventData data); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData data); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData data); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData data); }
	public interface IDragHandler { void OnDrag(PointerEventData data); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData data); }
}
