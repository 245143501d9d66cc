/*
 * Shows a UI tip pop-up next to a triangle marker, either at start or after StartDelay. It closes
 * through the Animator's Close trigger after ShowTime, or when a tap lands on no collider and
 * DontHideOnTap is off. Start places the root, zeroes this object's scale and keeps the Animator
 * disabled until ShowTip enables it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

public class NewTipPopUp : MonoBehaviour {

	public GameObject PopUpObj;
	public GameObject PopUpRoot;
	public Animator PopUpAnim;
	public Transform Triangle;
	public Button butt;

	public float StartDelay;
	public float ShowTime = 1f;
	public bool DontHideOnTap;

	// Use this for initialization
	void Start () {
		if (PopUpRoot.activeSelf) {
			PopUpRoot.SetActive(false);
		}

		PopUpAnim = GetComponent<Animator>();
		PopUpAnim.enabled = false;

		// Detaching first lets the root move while PopUpObj keeps its world position, and
		// reattaching afterwards keeps that position. For example, a triangle local y of 40 is at
		// most 52, so the root goes 33 below the triangle.
		PopUpObj.transform.parent = null;

		float Ypos = -33;

		if (Triangle.localPosition.y <= 52) {
			Ypos = -33f;
		} else {
			Ypos = 33f;
		}

		PopUpRoot.transform.position = new Vector2(Triangle.position.x, Triangle.position.y + Ypos);

		PopUpObj.transform.parent = PopUpRoot.transform;

		gameObject.transform.localScale = new Vector3 (0, 0, 0);

		if (StartDelay == 0) {
			PopUpRoot.SetActive(true);
		} else {
			StartCoroutine("CountStartDelay");		
		}

		//buttons
		butt.onClick.AddListener (()=> OnButtonClick());
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector2 HitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(HitPos, -Vector2.zero, 100f);
			
			if (hit.collider == null && !DontHideOnTap) {
					HideTip();
			}
		}
	}

	public void OnButtonClick () {
		Debug.Log ("Button Click");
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

	void ShowTip () {  
		PopUpAnim.enabled = true;
	}

	void HideTip () {
		PopUpAnim.SetTrigger("Close");
	}
}
