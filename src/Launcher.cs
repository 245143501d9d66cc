/*
 * Aims and fires the active DragBall. Pressing or dragging over this object moves a hidden marker
 * to the pointer's ground hit. Dragging previews a trajectory, and releasing launches the ball.
 */
using UnityEngine;

public class Launcher : MonoBehaviour {

	public Transform launcher;
	public Trajectory trajectory;
	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer>().enabled = false;
		launcher.GetComponent<MeshRenderer>().enabled = false;
	}
	
	void OnMouseDown(){
		if (DragBall.activeBall == null) {
			return;
		}
		launcher.GetComponent<MeshRenderer>().enabled = true;
		Cast ();
	}
	/// <summary>
	/// Moves the marker to the first hit within 100 units, flattened to y 0; a miss leaves the
	/// marker where it was.
	/// </summary>
	private void Cast(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100)){
			Vector3 pos = hit.point;
			pos.y = 0;
			launcher.transform.position = pos;
		}
	}
	void OnMouseExit(){
		launcher.GetComponent<MeshRenderer>().enabled = false;
	}

	void OnMouseDrag(){
		if (DragBall.activeBall == null) {
			return;
		}
		launcher.GetComponent<MeshRenderer>().enabled = true;

		Cast ();
		
		// The direction runs from the marker to the ball, so dragging away from the ball aims it
		// the opposite way, like a slingshot.
		trajectory.Init(DragBall.activeBall.transform.position,DragBall.activeBall.transform.position-launcher.position, DragBall.activeBall.maxSpeed);
	}

	void OnMouseUp(){

		launcher.GetComponent<MeshRenderer>().enabled = false;
		if (DragBall.activeBall == null) {
			return;
		}
		Cast ();
		DragBall.activeBall.Launch(DragBall.activeBall.transform.position-launcher.position);
		trajectory.Hide();
	}
}
