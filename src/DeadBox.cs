/*
 * A hazard that plays a sound on any collision. A Ball_3 destroys it, while any object tagged ball
 * flashes its death particles for particleOffDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class DeadBox : MonoBehaviour {

	public GameObject deadParticles;
	private LevelManager lvlMan;
	public int particleOffDelay = 1;
	void Start () {
	
		lvlMan = FindObjectOfType<LevelManager>();

	}

	void OnCollisionEnter(Collision coll){
		lvlMan.SFX(5);
		if (coll.gameObject.name.Contains ("Ball_3")) {
			deadParticles.SetActive(true);
			Destroy (gameObject);
		}
		if (coll.gameObject.tag == "ball"){
			deadParticles.SetActive(true);
			StartCoroutine("StopParticles");
		}
	}

	IEnumerator StopParticles(){
		yield return new WaitForSeconds(particleOffDelay);
		deadParticles.SetActive(false);		
	}
}
