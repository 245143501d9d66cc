/*
 * Swallows a ball. On trigger entry the ball is stopped, and Update pulls it to the hole's centre
 * while shrinking it to 20%. It then hides the ball at zero scale and restores its scale 0.5
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class DeadHole : MonoBehaviour {

	public GameObject FallParticle;

	const float FallTime = 0.9f;
	const float delayRestart = 0.5f;

	Collider ballCol;
	Vector3 defaultScale;
	Vector3 tempPos;
	float lerpFac;   // this variable stores the amount of lerp done between two points 

	bool isBallFalling;

	void Update () { 

		if(!ballCol || !isBallFalling) 
			return;

		if(lerpFac >= 1.0f)
		{
			StartCoroutine("RestartDelay", delayRestart);

			ballCol.transform.localScale = new Vector3(0,0,0);
			isBallFalling = false;
			return;
		}

		// lerpFac grows by 0.9 per second, so the fall lasts about 1.1 seconds.
		lerpFac += FallTime * Time.deltaTime;

		ballCol.transform.position = Vector3.Lerp(tempPos, gameObject.transform.position, lerpFac);
		ballCol.transform.localScale = Vector3.Lerp(defaultScale, defaultScale*0.2f, lerpFac);
	}

	void OnTriggerEnter(Collider coll) { 
		if (coll.gameObject.tag == "ball") {
			coll.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);

			defaultScale = coll.transform.localScale;
			tempPos = coll.transform.position;
			// Only one ball is tracked at a time; a second entry restarts the fall with the new
			// ball.
			ballCol = coll;
			lerpFac = 0;
			isBallFalling = true;
			GameObject particle = Instantiate(FallParticle, gameObject.transform.position, gameObject.transform.rotation);
			particle.transform.SetParent(gameObject.transform);
			particle.SetActive(true);

			Destroy(particle, 3);
		}
	}

	IEnumerator RestartDelay(float delay) {
		yield return new WaitForSeconds(delay);
		ballCol.transform.localScale = defaultScale;
		ballCol = null;
	}
}
