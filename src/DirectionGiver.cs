/*
 * Redirects anything entering its trigger along this object's forward, keeping its speed times
 * speedMultiply, so speed 4 with a multiplier of 1.5 leaves at 6. Start aligns the particle
 * rotation, converted to radians.
 */
using UnityEngine;

public class DirectionGiver : MonoBehaviour {

	public GameObject dirParticle;
	public AudioClip speedSound;
	public AudioSource audioSource;
	public float speedMultiply = 1.0f;

	void Start () {

		audioSource = GetComponent<AudioSource>();
		dirParticle.GetComponent<ParticleSystem>().startRotation = transform.rotation.eulerAngles.y * Mathf.PI / 180;

	}
	
	void OnTriggerEnter( Collider coll ) {

			Vector3 newDir = transform.forward;
			Rigidbody rb = coll.GetComponent<Rigidbody>();

			audioSource.PlayOneShot(speedSound);
			rb.velocity = (newDir * rb.velocity.magnitude * speedMultiply);
	}
}
