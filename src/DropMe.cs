/*
 * Acts as a deck slot for dragged objects that carry DragMe. Hovering such an object over it tints
 * the container. Dropping one restores the tint and shows the dragged sprite. It then reads the
 * object's name as a ball ID and passes the slot and ID to DeckManager.LockBalls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropMe : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler {
	public Color highlightColor = Color.yellow;
	public Image containerImage;
	public Image receivingImage;
	private Color normalColor;
	public int ballAttached;
	public int slotId;

	/// <summary>
	/// Captures the untinted color here so the exit and drop handlers can restore it later.
	/// </summary>
	void OnEnable() {
		if (containerImage != null)
			normalColor = containerImage.color;
	}

	#region IDropHandler implementation
	public void OnDrop(PointerEventData data) {
		GameObject dropped = data.pointerDrag;
		DragMe d = dropped.GetComponent<DragMe>();

		containerImage.color = normalColor;

		// Without a receiving image the drop ends here, so neither ballAttached nor DeckManager
		// changes.
		if (receivingImage == null) return;

		Sprite dropSprite = GetDropSprite (data);
		if (dropSprite != null)
			receivingImage.overrideSprite = dropSprite;

		// The dragged object's name is the ball ID; an object named "3" gives ballAttached 3.
		ballAttached = int.Parse (d.name);

		DeckManager.instance.LockBalls (slotId, ballAttached);
	}
	#endregion

	#region IPointerEnterHandler implementation
	public void OnPointerEnter(PointerEventData data) {
		if (containerImage == null)
			return;

		Sprite dropSprite = GetDropSprite (data);
		if (dropSprite != null)
			containerImage.color = highlightColor;
	}
	#endregion

	#region IPointerExitHandler implementation
	public void OnPointerExit(PointerEventData data) {
		if (containerImage == null)
			return;

		containerImage.color = normalColor;
	}
	#endregion

	/// <summary>
	/// Yields a sprite only when the dragged object has both DragMe and Image, so other drags never
	/// highlight the slot.
	/// </summary>
	private Sprite GetDropSprite(PointerEventData data) {
		var originalObj = data.pointerDrag;
		if (originalObj == null)
			return null;

		var d = originalObj.GetComponent<DragMe>();
		if (d == null)
			return null;

		var srcImage = originalObj.GetComponent<Image>();
		if (srcImage == null)
			return null;

		return srcImage.sprite;
	}
}
