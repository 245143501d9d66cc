/*
 * Lets the player aim a resting ball by dragging it with the mouse or the first touch, then flings
 * it. OnMouseDown anchors the grab, and Update moves the ball at its starting height and keeps the
 * last three pointer positions. On release, Launch turns the stroke into a velocity and sets
 * started for BallEvents. Leaving the play area or colliding ends the drag early.
 */
using UnityEngine;
using System.Collections;

public class DragBall : MonoBehaviour {

	public static DragBall activeBall = null;
	public float speed = 0.025f;
	public float minSpeed = 1f;
	public float maxSpeed = 30f;
	public bool destroyEnabled = true;
	public float restartSpeed = 0.4f;
	
	public Collider dragColl;
	public bool mouseInput;
	
	private Vector3 screenPoint;
	private Vector3 offset = Vector3.zero;

	private Vector3 oldFrameMousePos = Vector3.zero;
	private Vector3 newFrameMousePos = Vector3.zero;
	private Vector3 curMouseVel = Vector3.zero;
	private Vector3 velocity;
	
	private bool ballIsDragging;
	private bool isCol;

	private float yPlane;

	private Rigidbody _rigidbody;

	private System.Collections.Queue FramesVelQueue = new System.Collections.Queue();
	private System.Collections.Queue FramesTimeQueue = new System.Collections.Queue();
	private int FRAMES_QUEUE_COUNT_MAX = 3;
	
	public bool started;
	Vector3 GetPosition()
	{
		// With mouseInput false, this needs at least one active touch.
		return mouseInput ? Input.mousePosition : (Vector3)Input.touches[0].position;
	}

	void Awake()
	{
		_rigidbody = GetComponent<Rigidbody>();

		activeBall = this;
	}
	
	void Start()
	{
		FramesVelQueue.Clear();
		FramesTimeQueue.Clear();

		isCol = false;

	}
	
	void OnMouseDown()
	{
		Vector3 rigidBodyVelocity = GetComponent<Rigidbody>().velocity;
		rigidBodyVelocity.y = 0;
		// Only a ball whose horizontal speed is below 0.04 can be grabbed.
		if (rigidBodyVelocity.magnitude >= 0.04f) {
			
			return;
		}
		
		activeBall = this;

		ballIsDragging = true;
		oldFrameMousePos = GetPosition();

		FramesVelQueue.Clear();
		FramesTimeQueue.Clear();
		FramesVelQueue.Enqueue(oldFrameMousePos);
		FramesTimeQueue.Enqueue(Time.time);
		
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(GetPosition().x, GetPosition().y, screenPoint.z));
		
		yPlane = gameObject.transform.position.y;

		isCol = false;
	}
	
	void OnMouseUp () 
	{
		// Prevents a second launch when Update has already released the ball and the real mouse-up
		// follows.
		if(!ballIsDragging) {
			return;
		}
		
		ballIsDragging = false;
		
		// The oldest of at most three queued positions, so the stroke spans only the final frames
		// of the drag.
		Vector3 startPos = (Vector3)FramesVelQueue.Peek();
		Vector3 worldStart = Camera.main.ScreenToWorldPoint(new Vector3(startPos.x, startPos.y, screenPoint.z));
		Vector3 worldEnd = Camera.main.ScreenToWorldPoint(new Vector3(GetPosition().x, GetPosition().y, screenPoint.z));					
		Vector3 vecStartEnd = worldEnd - worldStart;

		Launch (vecStartEnd);


	}
	

	public void Launch( Vector3 vel )
	{	
		if( vel.magnitude > 1.0f )
		{
			// Stroke length is capped at 1 world unit, so with maxSpeed 30 a stroke of 0.5
			// launches at 15, while a stroke of 2 gives 30.
			vel = vel / vel.magnitude;
		}
		
		velocity = vel * maxSpeed;
		
		// Strokes shorter than about 0.033 units give a speed of 1 or less and do nothing, leaving
		// started false.
		if( velocity.magnitude > minSpeed )
		{
			_rigidbody.velocity = velocity;
			started = true;
			activeBall = null;

			if (destroyEnabled) {
				StartCoroutine (ActivateDestroyBall ());
			}
	}
	}
	
	public void EnableDrag(bool _enabled) 
	{
		this.enabled = _enabled;
		dragColl.enabled = _enabled;
	}
	
	void Update()
	{
		if(!ballIsDragging) {	
			return;
		}

		// While the ball is held, started stays false, so BallEvents treats it as not yet launched.
		started = false;	

		newFrameMousePos = GetPosition();
		FramesVelQueue.Enqueue(newFrameMousePos);
		FramesTimeQueue.Enqueue(Time.deltaTime);
		if(FramesVelQueue.Count > FRAMES_QUEUE_COUNT_MAX) {
			FramesVelQueue.Dequeue();
			FramesTimeQueue.Dequeue();
		}
		oldFrameMousePos = newFrameMousePos;
		
		Vector3 curScreenPoint = new Vector3(GetPosition().x, GetPosition().y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		// Outside this area, or after a collision sets isCol, the drag ends and the ball launches.
		if (!isCol && curPosition.z < 0.2f && curPosition.z > -1.25f && curPosition.x > -1.80f && curPosition.x < 1.8f) {
		curPosition.y = yPlane;
		transform.position = curPosition;
		
		isCol = false;
		} else {
			isCol = false;
			OnMouseUp();
		}
	}

	void OnCollisionEnter(Collision col) {
		isCol = true;
		if (col.gameObject.tag != "bkg") {
			if (col.relativeVelocity.magnitude > 1) {
				foreach (ContactPoint contact in col.contacts) {
					// Shakes once, using the first contact normal; a relative speed of 16 gives a
					// strength of 0.2.
					ShakeCamera.Shake (eShake.wall, col.relativeVelocity.magnitude/80, contact.normal);
					break;
				}
			}
		}
	}
	
	void OnCollisionExit(Collision col) {
		isCol = false;
	}
	
	IEnumerator ActivateDestroyBall() {
	yield return new WaitForSeconds (2.0f);
	}

}
