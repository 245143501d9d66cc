/*
 * A coin collected when a ball touches its trigger. It vibrates when the vibra preference is 1,
 * reports to LevelManager, spawns particles and removes itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public GameObject deadParticlePrefab;
	LevelManager lvlMan;
	void Start () {
	
		lvlMan = FindObjectOfType<LevelManager>();

	}
	
	void OnTriggerEnter (Collider coll) {

		if (coll.gameObject.tag == "ball") {
		if (PlayerPrefs.GetInt ("vibra", 0) == 1) {
				Handheld.Vibrate ();
			}
			lvlMan.CoinCollected();
			Instantiate(deadParticlePrefab, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
