using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A deck-screen ball card. Dragging it carries an icon with the card's sprite; DropMe reads the
/// card's name as the ball id.
/// </summary>
public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	GameObject dragIcon;

	public void OnBeginDrag(PointerEventData data) {
		dragIcon = new GameObject("icon");
		dragIcon.AddComponent<Image>().sprite = GetComponent<Image>().sprite;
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
