/*
 * Sets local z once at Start by mapping relativeTransform's local z inversely onto
 * minHeight..maxHeight: -2 gives -0.035, 2 gives 0.035, and values beyond the range clamp to the
 * ends.
 */
using UnityEngine;

public class ClampAbsoluteHeightZ : MonoBehaviour
{
	public Transform relativeTransform;
	public float minHeight = 0.035f;
	public float maxHeight = -0.035f;
	public float minRelativeHeight = -2.0f;
	public float maxRelativeHeight = 2.0f;
	
	void Start ()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Lerp(minHeight, maxHeight, 1.0f - (relativeTransform.localPosition.z - minRelativeHeight)/(maxRelativeHeight-minRelativeHeight)));
	}
}
