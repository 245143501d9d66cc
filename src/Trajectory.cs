using UnityEngine;

/// <summary>
/// The launcher's aim line: the path that DragBall.Launch gives the same vector, cut where it
/// first meets a collider.
/// </summary>
public class Trajectory : MonoBehaviour {

	public LineRenderer line;

	public void Init(Vector3 start, Vector3 direction, float speed) {
		// As in DragBall.Launch: the length is capped at 1, then scaled by the speed.
		if (direction.magnitude > 1.0f) {
			direction = direction / direction.magnitude;
		}
		Vector3 velocity = direction * speed;
		Vector3 end = start + velocity;

		RaycastHit hit;
		if (Physics.Raycast(new Ray(start, velocity), out hit, velocity.magnitude)) {
			end = hit.point;
		}

		line.enabled = true;
		line.positionCount = 2;
		line.SetPosition(0, start);
		line.SetPosition(1, end);
	}

	public void Hide() {
		line.enabled = false;
	}
}
