/*
 * Lays out a world-space pop-up built from sprites and a TextMesh. Callers position its triangle
 * and text, set the text, stretch the background while keeping the side frames at its edges, and
 * show or hide a button at a given world x.
 */
using UnityEngine;

public class PopUpGeneratorScript : MonoBehaviour {

	public Transform Triangle;
	public Transform BackgroundScale;
	public Transform RightFrame;
	public Transform LeftFrame;
	public Transform PopUp;
	public TextMesh MeshWithText;
	public GameObject Button;
	public SpriteRenderer Background;
	
	
	public void MoveTriangle (float TrianglePos) {
		Triangle.localPosition = new Vector2(TrianglePos, Triangle.localPosition.y);
	}
	
	
	public void UpdateText (string Text, float TextPos) {
		MeshWithText.text = Text;
		MeshWithText.transform.localPosition = new Vector2(TextPos, MeshWithText.transform.localPosition.y);
	}

	
	/// <summary>
	/// A pos of 0 puts the triangle at -0.146 and any other value puts it at 0.146.
	/// </summary>
	public void UpdateTrianglePosition (int pos) {
		if (pos == 0) {
			Triangle.localPosition = new Vector2(Triangle.localPosition.x, -0.146f);
		} else {
			Triangle.localPosition = new Vector2(Triangle.localPosition.x, 0.146f);
		}
	}
	
	
	public void XScale (float scale) {
		BackgroundScale.localScale = new Vector2(scale, BackgroundScale.localScale.y);
		
		// The frames follow the scaled background: its half-width plus 0.05 gives their x, so an
		// extent of 1.2 puts them at 1.25 and -1.25.
		float BackgroundExtends = Background.bounds.extents.x;
		float FrameExtends = BackgroundExtends + 0.05f;
		
		RightFrame.localPosition = new Vector2(FrameExtends, RightFrame.localPosition.y);
		LeftFrame.localPosition = new Vector2(-FrameExtends, LeftFrame.localPosition.y);
	}
	
	
	public void ShowButton (bool show, float ButtonPos) {
		if (show) {
			Button.SetActive(true);
		} else {
			Button.SetActive(false);
		}
		Button.transform.position = new Vector3(ButtonPos, Button.transform.position.y, Button.transform.position.z);
	}
	
}
