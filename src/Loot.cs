/*
 * Pickup that, on the first ball trigger, counts as loot for LevelManager. It plays effects,
 * sometimes spawns a coin pickup, and then removes itself.
 */
using UnityEngine;

public class Loot : MonoBehaviour {

	private LevelManager lvlMan;

	[Space(10)]
	public GameObject deadParticlePrefab;
	
	GameObject coinLoot;

	Vector3 coinInstPos;


	// Use this for initialization
	void Start () {

		coinInstPos = transform.position;
		lvlMan = FindObjectOfType<LevelManager>();
		coinLoot =(GameObject)Resources.Load ("GameContent/LOOT2");
	}
	
	void OnTriggerEnter(Collider coll){
		
		if (enabled && coll.gameObject.tag == "ball") {
			// Disabling first means later triggers are ignored during the 0.2 second destroy
			// delay.
			enabled = false;


			if(PlayerPrefs.GetInt("vibra",0) == 1){

				Handheld.Vibrate();
				
			}
			lvlMan.LootCollected();
			Instantiate (deadParticlePrefab, this.transform.position, this.transform.rotation);
			lvlMan.SFX(2);
			// The integer range excludes 5, so values 1 to 4 give a one in four coin chance.
			int coinChance = Random.Range(1,5);

			if(coinChance == 3){

			coinInstPos.x = Random.Range(.05f,.04f);
			Instantiate (coinLoot, coinInstPos, Quaternion.Euler(0,178.472f,0));

			}

			Destroy (this.gameObject,.2f);
		}
		
	}
	
}
