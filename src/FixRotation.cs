/*
 * Detaches from its parent so it follows only the parent's position, not its rotation, and
 * destroys itself once the parent is gone.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour {

	Transform parent;

	void Awake() {
		parent = transform.parent;
		transform.parent = null;
	}

	void Update(){
		if (parent != null) {
			transform.position = parent.transform.position;
		}
		else 
		{
			Destroy(gameObject);
		}
	}
}
