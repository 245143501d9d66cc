using UnityEngine;

public class Gyro : MonoBehaviour {

	public float speed = 1;

	// Update is called once per frame
	void Update () {
		// Tilt x/y maps to world x/z; deltaTime keeps the push independent of frame rate.
		GetComponent<Rigidbody>().AddForce(new Vector3(Input.acceleration.x, 0, Input.acceleration.y) * Time.deltaTime * speed, ForceMode.VelocityChange);
		Debug.Log(Input.acceleration);
	}
}
