/*
 * A box that only an object whose name contains Ball_2 can break; breaking it plays sound 1 and
 * leaves particles.
 */
using UnityEngine;

public class DestroyNormalBox : MonoBehaviour
{
	public GameObject deadParticlePrefab;
	private LevelManager lvlMan;
	void Start () {

		lvlMan = FindObjectOfType<LevelManager>();

	}

		void OnCollisionEnter (Collision coll){
		
		if (coll.gameObject.name.Contains ("Ball_2")) {
			lvlMan.SFX(1);
			Instantiate(deadParticlePrefab, transform.position, transform.rotation);
			Destroy(gameObject);
			}
		}
}
