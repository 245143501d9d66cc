/*
 * Declares a component whose empty Start adds no behaviour.
 */
using UnityEngine;

public class BonusBallSlot : MonoBehaviour {

	void Start () {
	
	}

}
