/*
 * Animates a fire hazard from BurningCurve sampled at game time. Flame emission scales with the
 * curve, and the collider is solid only while the curve reaches BurnBallValue. Collisions play a
 * sound, destroy the hazard for a Ball_3, or flash death particles for any ball.
 */
using UnityEngine;
using System.Collections;

public class BurningGround : MonoBehaviour {

	public GameObject deadParticles;
	public GameObject flameParticles1;
	public GameObject flameParticles2;

	public AnimationCurve BurningCurve;
	float defEmissionRate1;
	float defEmissionRate2;
	private LevelManager lvlMan;
	BoxCollider coll;


	bool isBurnBall;
	public float BurnBallValue = 0.5f;
	int particleOffDelay = 1;

	void Start () {
		
		coll = GetComponent<BoxCollider>();
		lvlMan = FindObjectOfType<LevelManager>();
		defEmissionRate1 = flameParticles1.GetComponent<ParticleSystem>().emissionRate;
		defEmissionRate2 = flameParticles2.GetComponent<ParticleSystem>().emissionRate;
	}

	void Update () {

		float value = BurningCurve.Evaluate(Time.time);

		// Emission is a fraction of the rates read in Start, so a curve value of 0.8 gives 80%.
		flameParticles1.GetComponent<ParticleSystem>().emissionRate = value * defEmissionRate1;
		flameParticles2.GetComponent<ParticleSystem>().emissionRate = value * defEmissionRate2;

		// At the default threshold of 0.5, a curve value of exactly 0.5 already enables the
		// collider.
		isBurnBall = value >= BurnBallValue ? true : false;

		if(isBurnBall){
			coll.enabled = true;
		} 
		else{
			coll.enabled = false;
		}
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
