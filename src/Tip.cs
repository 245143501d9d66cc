/*
 * Shows a captioned tip with one button, either at start or after StartDelay. The delayed path
 * disables the DragBall component on the object named Ball, turns on Fade, and shows the tip a
 * quarter second later. Any tap while the tip is active plays its hide clip and sends ButtonAction
 * to ScriptObject. It then hides the tip, plays UnFade, re-enables DragBall and finally switches
 * Fade off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tip : MonoBehaviour {

	public GameObject TipObject;
	public GameObject Fade;
	GameObject DragBall;
	GameObject Default;
	public TextMesh UpTextMesh;
	public TextMesh ButtonTextMesh;
	
	[Space(5)]
	[Header("Settings -------------------------------------------------")]
	[Space(5)]
	public float StartDelay;
	public string CapitionText;
	public string ButtonText;
	
	[Space(5)]
	[Space(5)]
	[Header("Button Tap Action")]
	public GameObject ScriptObject;
	public string ButtonAction;


	// Use this for initialization
	void Start () {
		if (TipObject.activeSelf) {
			TipObject.SetActive(false);
		}
		
		UpTextMesh.text = CapitionText;
		ButtonTextMesh.text = ButtonText;
		
		DragBall = GameObject.Find("Ball");
		Default = GameObject.Find("default");

		// A zero delay activates the tip directly, without the fade and without disabling
		// DragBall.
		if (StartDelay == 0) {
			TipObject.SetActive(true);
		} else {
			StartCoroutine("CountStartDelay");		
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A tap while the tip shows plays the hide and starts EnableTouch.
		if (TipObject.activeSelf && Input.GetMouseButtonDown(0)) {
			TipObject.GetComponent<Animation>().Play("Tip1Hide");
			StartCoroutine("EnableTouch");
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
		
		GetComponent<Animation>().Play();
	}
	
	IEnumerator EnableTouch () {
		if (ScriptObject != null) {
			ScriptObject.SendMessage(ButtonAction);
		}
		
		// The half-second waits let the hide clip and then UnFade play before their objects are
		// deactivated.
		yield return new WaitForSeconds(0.5f);
		
		TipObject.SetActive(false);
		Fade.GetComponent<Animation>().Play("UnFade");

		DragBall.GetComponent<DragBall>().enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		
		Fade.SetActive(false);
	}
}
