using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A deck-screen ball card. Dragging it carries an icon with the card's sprite under the card's
/// canvas, one that lets the pointer through to the slot below; DropMe reads the card's name as
/// the ball id.
/// </summary>
public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	GameObject dragIcon;

	public void OnBeginDrag(PointerEventData data) {
		dragIcon = new GameObject("icon");
		dragIcon.transform.SetParent(transform.root);
		Image image = dragIcon.AddComponent<Image>();
		image.sprite = GetComponent<Image>().sprite;
		image.raycastTarget = false;
		OnDrag(data);
	}

	public void OnDrag(PointerEventData data) {
		if (dragIcon != null)
			dragIcon.transform.position = data.position;
	}

	public void OnEndDrag(PointerEventData data) {
		if (dragIcon != null)
			Destroy(dragIcon);
	}
}
