using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Public and parameterless, so it can be chosen as a button OnClick target; it only logs.
	/// </summary>
	public void Close () {
		Debug.Log ("Button Click");
	}
}
