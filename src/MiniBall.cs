/*
 * Ball that raises LevelManager's ball count on start and reacts to speed zones by name and to
 * walls by tag. It ends either by touching a DeadBox or by stopping. Both endings report
 * BallDeath, the stopping path only after destroyDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniBall : MonoBehaviour {

	[Space(8)]
	public GameObject deadParticlePrefab;
	public Rigidbody ballRigibody;

	public AudioSource sfxBallHit;
	//----------------------------
	
	private LevelManager lvlMan;
	
	//----------------------------

	[Space(10)]
	[Header("SpeedUp")]
	public float speedUpValue = 30f;
	public float maxSpeed = 30f;

	[Header("SlowDown")]
	[Space(10)]
	public float slowDownValue = -0.5f;
	
	[Space(10)]
	[Header("Destroy Ball")]
	public float speedToDeath = .4f;
	public float destroyDelay = .5f;
	/// <summary>
	/// DestroyBall clears this, so a ball already dying from stopping does not also report a
	/// DeadBox death.
	/// </summary>
	bool destroy = true;
	
	// Use this for initialization
	void Start () {
		lvlMan = FindObjectOfType<LevelManager>();

		if (PlayerPrefs.GetInt ("sound") == 0) {
						sfxBallHit.enabled = false;

				}
		lvlMan.AddBallInfo ();

	}
	
	// Update is called once per frame
	void Update () {
		// Both checks can pass, and below speed 1 the drag ends at 3 whatever speedToDeath is; a
		// ball at 0.3 gets drag 3.
		if(ballRigibody.velocity.magnitude < speedToDeath){
			ballRigibody.drag = 1f;
		}

		if(ballRigibody.velocity.magnitude < 1){
			ballRigibody.drag = 3f;
		}

		if (ballRigibody.velocity.magnitude <= 0.05f){
			DestroyBall();
		}
	}







	void OnTriggerEnter (Collider coll){
		if (coll.gameObject.name.Contains ("speedUp")) {

			lvlMan.SFX(6);

			// speedUpValue multiplies the velocity, so with 30 a ball at 0.5 jumps to 15. At or
			// above maxSpeed the ball keeps its speed.
			if(ballRigibody.velocity.magnitude < maxSpeed){
				ballRigibody.velocity = ballRigibody.velocity * speedUpValue;
			
			}
		}

		if (coll.gameObject.name.Contains ("slowDown")) {

			lvlMan.SFX(7);
			// With -0.5 the ball halves its speed and reverses direction.
			ballRigibody.velocity = ballRigibody.velocity * slowDownValue;
			
		}

			

	}

	void OnCollisionEnter(Collision coll){
		
		if(coll.gameObject.tag == "wall"){
			
			sfxBallHit.Play();
		}
		
		if(destroy && coll.gameObject.tag == "DeadBox"){
			
			Instantiate (deadParticlePrefab, this.transform.position, this.transform.rotation);

			lvlMan.BallDeath();
			Destroy (gameObject);
			
		}
		
	}
	
	public void DestroyBall(){
		
		// Update calls this each frame once the ball stops; only the first call counts.
		if (!destroy) return;
		destroy = false;
		Instantiate (deadParticlePrefab, this.transform.position, this.transform.rotation);
		
		lvlMan.SFX (4);
		
		StartCoroutine("DestroyDelay");
		
	}
	private IEnumerator DestroyDelay(){
		yield return new WaitForSeconds(destroyDelay);
		
		lvlMan.BallDeath();
		
		Destroy(gameObject);
		
	}
	
}
