using UnityEngine;

/// <summary>
/// Level 1's tutorial steps.
/// </summary>
public class Tutorial : MonoBehaviour {

	public GameObject step1;
	public GameObject step2;

	public void tutorial2(){
		step1.SetActive(false);
		step2.SetActive(true);
	}
}
