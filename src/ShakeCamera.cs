using UnityEngine;

public enum eShake { wall }

/// <summary>
/// On the main camera: a hit pushes the camera off its rest position and it eases back.
/// </summary>
public class ShakeCamera : MonoBehaviour {

	public float returnSpeed = 10f;

	static ShakeCamera instance;
	Vector3 restPos;

	void Awake () {
		instance = this;
		restPos = transform.position;
	}

	void Update () {
		transform.position = Vector3.Lerp(transform.position, restPos, returnSpeed * Time.deltaTime);
	}

	public static void Shake(eShake type, float amount, Vector3 direction) {
		if (instance == null) {
			return;
		}
		instance.transform.position = instance.restPos + direction * amount;
	}
}
