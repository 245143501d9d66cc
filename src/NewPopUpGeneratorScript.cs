/*
 * Lays out a UI pop-up: callers position its pointer triangle and text, set its label, stretch the
 * background horizontally, and show or hide a button placed at a given world x. Each method
 * touches only the transforms or objects it names, so the methods can be called in any order.
 */
using UnityEngine;
using UnityEngine.UI; 

public class NewPopUpGeneratorScript : MonoBehaviour {

	public Transform Triangle;
	public Transform BackgroundScale;
	public Transform RightFrame;
	public Transform LeftFrame;
	public Transform PopUp;
	public Text TextToShow;
	public GameObject ButtonA;
	public Image Background;
    
    public void MoveTriangle (float TrianglePos) {
		Triangle.localPosition = new Vector2(TrianglePos, Triangle.localPosition.y);
	}
	
	
	public void UpdateText (string Text, float TextPos) {
		TextToShow.text = Text;
		TextToShow.transform.localPosition = new Vector2(TextPos, TextToShow.transform.localPosition.y);
	}
	
	
	/// <summary>
	/// A pos of 0 puts the triangle at -18.8 and any other value puts it at +18.8, keeping its
	/// local x.
	/// </summary>
	public void UpdateTrianglePosition (int pos) {
		if (pos == 0) {
			Triangle.localPosition = new Vector2(Triangle.localPosition.x, -18.8f);
		} else {
			Triangle.localPosition = new Vector2(Triangle.localPosition.x, 18.8f);
		}
	}
	
	
	public void XScale (float scale) {
		BackgroundScale.localScale = new Vector2(scale, BackgroundScale.localScale.y);

	}
	
	
	public void ShowButton (bool show, float ButtonPos) {
		if (show) {
			ButtonA.SetActive(true);
		} else {
			ButtonA.SetActive(false);
		}
		ButtonA.transform.position = new Vector3(ButtonPos, ButtonA.transform.position.y, ButtonA.transform.position.z);
	}
	
}
