/*
 * Shows a two-button tip with a caption and info text, either at start or after StartDelay. The
 * delayed path disables the DragBall component on the object named Ball, turns on Fade, and shows
 * the tip a quarter second later. Each tap is raycast from the TipsCamera camera. Hitting either
 * button collider sends that button's message name to ScriptObject and starts the shared close
 * sequence, which plays Tip1Hide, then UnFade, re-enables DragBall and finally switches Fade off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipYESNo : MonoBehaviour {

	public GameObject TipObject;
	public GameObject Fade;
	GameObject DragBall;
	GameObject Default;
	public Collider2D Button1;
	public Collider2D Button2;
	public TextMesh UpTextMesh;
	public TextMesh InfoTextMesh;
	public TextMesh Button1TextMesh;
	public TextMesh Button2TextMesh;
	
	[Space(5)]
	[Header("Settings -------------------------------------------------")]
	[Space(5)]
	public float StartDelay;
	public string CapitionText;
	public string InfoText;
	public string Button1Text;
	public string Button2Text;
	Camera TipCamera;
	GameObject TipCameraObject;

	[Header("Buttons Tap Action")]
	[Space(5)]
	[Space(5)]
	public GameObject ScriptObject;
	public string ButtonOneAction;
	public string ButtonTwoAction;

	// Use this for initialization
	void Start () {
		if (TipObject.activeSelf) {
			TipObject.SetActive(false);
		}
		
		// Only the x scale is zeroed, so the tip starts with no width while keeping its height and
		// depth.
		TipObject.transform.localScale = new Vector3 (0, TipObject.transform.localScale.y, TipObject.transform.localScale.z);
		
		TipCameraObject = GameObject.Find("TipsCamera");
		TipCamera = TipCameraObject.GetComponent<Camera>();

		UpTextMesh.text = CapitionText;
		Button1TextMesh.text = Button1Text;
		Button2TextMesh.text = Button2Text;
		InfoTextMesh.text = InfoText;

		DragBall = GameObject.Find("Ball");
		Default = GameObject.Find("default");

		if (StartDelay == 0) {
			TipObject.SetActive(true);
		} else {
			StartCoroutine("CountStartDelay");		
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector2 HitPos = TipCamera.ScreenToWorldPoint(Input.mousePosition);
			// The zero direction makes the ray report only a collider under the tapped point; the
			// two button checks are independent.
			RaycastHit2D hit = Physics2D.Raycast(HitPos, -Vector2.zero, 100f);
			if (hit.collider == Button1) {
				Button1Action ();
			}
			if (hit.collider == Button2) {
				Button2Action ();
			}
		}
	}

	IEnumerator CountStartDelay () {
		yield return new WaitForSeconds(StartDelay);
		StartCoroutine("ShowTip");
	}
        
	IEnumerator ShowTip () {  
		DragBall.GetComponent<DragBall>().enabled = false;
		Fade.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		TipObject.SetActive(true);
	}
	
	void Button1Action () {
		Debug.Log ("Button 1 Taped");
		if (ScriptObject != null) {
			ScriptObject.SendMessage(ButtonOneAction);
		}
		AfterClickAction();
		
    }
    void Button2Action () {
		Debug.Log ("Button 2 Taped");
		if (ScriptObject != null) {
			ScriptObject.SendMessage(ButtonTwoAction);
		}
		AfterClickAction();
	}
	void AfterClickAction () {
		TipObject.GetComponent<Animation>().Play("Tip1Hide");
		StartCoroutine("EnableTouch");
	}
    
	IEnumerator EnableTouch () {
		// Waiting first lets Tip1Hide play, and Fade stays active another half second so UnFade
		// can run before it is switched off.
		yield return new WaitForSeconds(0.5f);
		Fade.GetComponent<Animation>().Play("UnFade");
		TipObject.SetActive(false);
		DragBall.GetComponent<DragBall>().enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		Fade.SetActive(false);
	}
}
