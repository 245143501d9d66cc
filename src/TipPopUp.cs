/*
 * Places a pop-up beside a triangle marker and shows it at once or after StartDelay; on the
 * delayed path it hides again after ShowTime. Taps are tested with a ray from the camera object
 * named TipsCamera. Hitting Button sends ButtonAction to ScriptObject, hitting nothing deactivates
 * PopUpObj, and hitting any other collider does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipPopUp : MonoBehaviour {

	public GameObject PopUpObj;
	public float StartDelay;
	public float ShowTime = 1f;
	public GameObject Button;
	Camera TipCamera;
	GameObject TipCameraObject;
	public Transform Triangle;
	
	[Space(5)]
	[Header("Button Tap Action")]
	[Space(5)]
	public GameObject ScriptObject;
	public string ButtonAction;

	// Use this for initialization
	void Start () {
		if (PopUpObj.activeSelf) {
			PopUpObj.SetActive(false);
		}
		// PopUpObj is detached so that moving this object leaves it in place in world space, then
		// reattached. A triangle at world y -4 is at or below -3.95, so the pop-up centre goes 0.5
		// below it; otherwise it goes 0.5 above.
		PopUpObj.transform.parent = null;
		
		float Ypos = 0;
		
		if (Triangle.position.y <= -3.95f) {
			Ypos = -.5f;
		} else {
			Ypos = .5f;
		}

		transform.position = new Vector2(Triangle.position.x, Triangle.position.y + Ypos);

		PopUpObj.transform.parent = transform;


		TipCameraObject = GameObject.Find("TipsCamera");
		TipCamera = TipCameraObject.GetComponent<Camera>();
		transform.localScale = new Vector3 (0, 0, 0);
		
		if (StartDelay == 0) {
			PopUpObj.SetActive(true);
		} else {
			StartCoroutine("CountStartDelay");		
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector2 HitPos = TipCamera.ScreenToWorldPoint(Input.mousePosition);
				RaycastHit2D hit = Physics2D.Raycast(HitPos, -Vector2.zero, 100f);
				if (hit.collider != null) {
					if (hit.collider.gameObject == Button) {
						ButtonClickAction();
					}
				} else {
					HideTip();
				}
		}
	}

	IEnumerator CountStartDelay () {
		yield return new WaitForSeconds(StartDelay);
		ShowTip();
		StartCoroutine("ShowDelay");
	}

	IEnumerator ShowDelay () {
		yield return new WaitForSeconds(ShowTime);
		HideTip();
	}

	/// <summary>
	/// SendMessage calls the method named by ButtonAction on ScriptObject's scripts.
	/// </summary>
	void ButtonClickAction () {
		if (ScriptObject != null) {
			ScriptObject.SendMessage(ButtonAction);
		}
		
		Debug.Log ("PopUp Button Click");
	}
	
    
	void ShowTip () {  
		PopUpObj.SetActive(true);
		gameObject.GetComponent<Animation>().Play();
	}
	void HideTip () {
		PopUpObj.SetActive(false);
	}
}
