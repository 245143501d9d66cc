/*
 * Governs a ball after launch. Once DragBall reports started, it swaps colliders, raises drag as
 * the ball slows and kills the ball near rest. Trigger zones scale its velocity, and wall,
 * NormalBox and DeadBox hits count down rebounds or kill it. DestroyBall is the guarded exit that
 * plays the death effects and notifies LevelManager. A defragmentable ball first splits into
 * copies of defPrefab.
 */
using UnityEngine;
using System.Collections;

public class BallEvents : MonoBehaviour {

	[Header("ball rebound")]
	[Space(10)]
	public bool ballRebound;
	public int ballLive;

	[Space(10)]
	[Header("Dead on NormalBox")]
	public bool deadOnNormalBox;
	public int hitsNormal = 1;	

	[Space(10)]
	[Header("SpeedUp")]
	[Space(5)] 
	public float speedUpValue = 30;
	public float maxSpeed = 30;

	[Space(10)]
	[Header("SlowDown")]
	public float slowDownValue = -0.5f;
	
	[Space(10)]
	[Header("Destroy Ball")]
	public float speedToDeath = 0.4f;
	public float destroyDelay = 0.5f;
	
	[Space(10)]
	[Header("Defragmentable")]
	public bool miniBall;
	public bool defragmentable;

	[Space(10)]
	[Header("Particles")]
	public GameObject defPrefab;
	public int ballsToInst;

	[Header("Others")]
	[Space(10)]
	Vector3 ballInstPos;
	[Space(8)]
	public GameObject particlesDrag;
	public GameObject deadParticlePrefab;
	public AudioSource sfxBallHit;
	public Collider ballColid;
	public Rigidbody ballRigibody;
	public DragBall dragBall;
	LevelManager lvlMan;

	bool firstStart = true;	
	/// <summary>
	/// Cleared by DestroyBall so its effects and BallDeath run only once, even though Update keeps
	/// calling it until the delayed Destroy lands.
	/// </summary>
	bool destroy = true;

	void Start () {

		lvlMan = FindObjectOfType<LevelManager>();
		
		if (PlayerPrefs.GetInt("sound") == 0) {
			sfxBallHit.enabled = false;
		}

	}

	void Update () {
		
		if(dragBall.started){

			if(firstStart) {
				ballColid.enabled = true;
				dragBall.dragColl.enabled = false;
				particlesDrag.SetActive(false);
				firstStart = false;
			}

			if(defragmentable) {
				// Started every frame while the flag is set, but the coroutine clears the flag at
				// once, so only one runs.
				StartCoroutine("Defragmentable");
			}

			if(ballRigibody.velocity.magnitude < speedToDeath) {
				ballRigibody.drag = 1;
			}
			// With the default speedToDeath of 0.4, slower speeds also pass this test, so drag
			// ends at 3.
			if(ballRigibody.velocity.magnitude < 1) {
				ballRigibody.drag = 3;
			}
			if (ballRigibody.velocity.magnitude <= 0.05f) {
				DestroyBall();
			}
		}
	}

	void OnTriggerEnter(Collider coll) {

		if(coll.gameObject.name.Contains("speedUp")){
			lvlMan.SFX(6);
			
				if(ballRigibody.velocity.magnitude < maxSpeed) {
					// Scales rather than adds: a speed of 0.5 times the default 30 gives 15.
					ballRigibody.velocity = ballRigibody.velocity * speedUpValue;
				}

		}

		if(coll.gameObject.name.Contains("slowDown")){
			lvlMan.SFX(7);
			// The default of -0.5 reverses the direction and halves the speed.
			ballRigibody.velocity = ballRigibody.velocity * slowDownValue;
		}
	}

		void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "wall") {
			sfxBallHit.Play ();
			
			if (ballRebound) {
				ballLive--;
				if (ballLive <= 0) {
					DestroyBall ();
				}
			}	
		}

		if (destroy && coll.gameObject.tag == "DeadBox") {
			Instantiate (deadParticlePrefab, transform.position, transform.rotation);
			Destroy (gameObject);
			lvlMan.BallDeath ();
		}

		if (ballRebound && coll.gameObject.tag == "NormalBox") {
			ballLive--;
			if (ballLive <= 0) {
				DestroyBall ();
			}
		}

		if (deadOnNormalBox && coll.gameObject.tag == "NormalBox") {
			hitsNormal--;
			// With the default of 1, the first NormalBox hit kills the ball at once.
			if (hitsNormal == 0) {
				Instantiate (deadParticlePrefab, transform.position, transform.rotation);
				Destroy (gameObject);
				lvlMan.BallDeath ();
			}
		}

	}


	public void DestroyBall() {
		if (destroy) {
			Instantiate (deadParticlePrefab, transform.position, transform.rotation);
			lvlMan.SFX(4);
			destroy = false;
			lvlMan.BallDeath ();
			Destroy (gameObject, destroyDelay);
		}
	}

	IEnumerator Defragmentable() { 
		defragmentable = false;
		yield return new WaitForSeconds (0.3f);


		Vector3 posLast = transform.position;
		yield return new WaitForEndOfFrame ();
		Vector3 pos = transform.position;
		Vector3 direction = pos - posLast;
	
		// Uses one frame of movement to place the split point ahead of the ball; the copies then
		// differ only in x, within 0.2 of the ball.
		ballInstPos = transform.position + direction * 0.3f;	

	for(int i = 0; i < ballsToInst; i++) { 
		ballInstPos.x = Random.Range(-0.2f, 0.2f);
		ballInstPos.x += pos.x;
		GameObject def = Instantiate(defPrefab, ballInstPos, transform.rotation);
		// Each copy gets the parent's current velocity as an impulse.
		def.GetComponent<Rigidbody>().AddForce(ballRigibody.velocity, ForceMode.Impulse);

	}
		DestroyBall ();

	}

}
