/*
 * Moves an object around its starting position by adding curve values to each axis whose flag is
 * set.
 */
using UnityEngine;

public class MoveEntity : MonoBehaviour {
	
	
	public bool MoveX;
	public bool MoveZ;
	public bool MoveY;

	public AnimationCurve movementCurveX;
	public AnimationCurve movementCurveZ;
	public AnimationCurve movementCurveY;



	private float defPosX;
	private float defPosZ;
	private float defPosY;



	// Use this for initialization
	void Start () {
	
		defPosX = transform.position.x;
		defPosZ = transform.position.z;
		defPosY = transform.position.y;



	}

	// Update is called once per frame
	void Update () {
		
		if (MoveX || MoveZ || MoveY) {
						// The curves take Time.time, the seconds since the game began, not since
						// this object started. Axes with their flag off keep their start value.
						float xDelta = movementCurveX.Evaluate (Time.time);
						float zDelta = movementCurveZ.Evaluate (Time.time);
						float yDelta = movementCurveY.Evaluate (Time.time);
					
		
						transform.position = new Vector3 (MoveX ? defPosX + xDelta : defPosX, MoveY ? defPosY + yDelta : defPosY, MoveZ ? defPosZ + zDelta : defPosZ);
				}
	}
}
