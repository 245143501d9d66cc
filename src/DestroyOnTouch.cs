/*
 * Removes itself one frame after any ball collides with it.
 */
using UnityEngine;
using System.Collections;

public class DestroyOnTouch : MonoBehaviour {

	void OnCollisionEnter(Collision coll){
		if (coll.gameObject.tag == "ball") {
			StartCoroutine ("Destroy");
		}
	}

	IEnumerator Destroy(){
		yield return null;
		Destroy (gameObject);
	}
}
