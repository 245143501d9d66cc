using UnityEngine;
using System;

/// <summary>
/// Its constructor ignores the type argument, so applying it only marks a method.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
    public MonoPInvokeCallbackAttribute(Type type) {}
}

public class Extras : MonoBehaviour {

	public GameObject ExtrasRoot;
	public GameObject ExtrasObj;
	Animator ExtrasAnim;

	// Use this for initialization
	void Start () {
		// ExtrasObj must carry an Animator, or Show throws.
		ExtrasAnim = ExtrasObj.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Show () {
		ExtrasAnim.SetTrigger ("Show");
	}
}
