/*
 * Waits timeToloadMenu seconds after start, then loads the Menu scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingStart : MonoBehaviour {

	public float timeToloadMenu = 1f;
	void Start () {
		StartCoroutine ("LoadMenu");

	}

	IEnumerator LoadMenu(){
		yield return new WaitForSeconds(timeToloadMenu);
		Application.LoadLevel ("Menu");
	}
}
