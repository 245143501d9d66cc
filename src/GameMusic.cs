using UnityEngine;

public class GameMusic : MonoBehaviour {

	public AudioSource audioSource;
	public int ClipPlaying;

	public AudioClip[] songs;
	public AudioClip victory;
	public AudioClip lose;

	void Start () {

		// Only a stored value of 1 plays music; a missing key reads 0, so the source starts muted.
		if(PlayerPrefs.GetInt("music") == 1){
		//Picking a clip int for which song is playing at the start.  
		ClipPlaying = Random.Range (0,songs.Length); 
		audioSource.clip=songs[ClipPlaying];
		audioSource.Play();

		}else{
			audioSource.mute = true;
		}
	}

	public void Victory(){
		audioSource.clip=victory;
		audioSource.Play();		
	}

	public void Lose(){
		audioSource.clip=lose;
		audioSource.Play();		
	}
}
