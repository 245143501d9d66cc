/*
 * Runs one play session. Start sets the ball count and deck images from Player data, then loads
 * the selected level prefab and the table skin. Ball and pickup scripts then report deaths, loot,
 * coins and skull hits. These decide win or loss, save progress to Player and show the delayed win
 * or lose panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	[Header("ONLY DEBUG [DEFAULT STATE = FALSE]")]
	public bool emptyBaseScene;
	public int lvlID;
	public bool skullHited;
	public GameObject[] ball;
	[Header("Main ")]
	[Space(10)]
	[Space(5)]
	public int balls = 3;
	public Vector3 startBallPos;

	//MAIN ----------------
	[Header("Main ")]
	[Space(5)]
	[Space(5)]
	public MeshRenderer tableRenderer;
	public Material[] tableSkins;

	//UI ------------------
	[Header("UI")]
	[Space(10)]
	[Space(5)]
	public GameObject bonusBallSlot;
	[Space(5)]
	public Sprite[] ballImages;
	[Space(5)]
	public Image deck1Image;
	public Image deck2Image;
	public Image deck3Image;
	public Image deck4Image;
	[Space(5)]
	public Button btn1;
	public Button btn2;
	public Button btn3;
	public Button btn4;
	[Space(5)]
	public Text worldLockText;
	public GameObject nextLevelButton;
	public GameObject StarsCounter;
	public Text StarsCounterText;
	[Space(5)]
	public Button destroyBallButton;
	[Space(5)]
	public Text levelText;
	[Space(5)]
	public GameObject[] coinsICO;

	//GAME PANELS -----------
	
	public GameObject panelWin;
	public GameObject[] stars;
	public GameObject panelLose;

	[Header("Game Panels")]
	[Space(5)]
	public float panelWinDelay = 1f;
	[Space(5)]
	public float panelLoseDelay = 1f;


	//PARTICLES --------------
	[Header("Particles")]
	[Space(10)]
	[Space(5)]
	public GameObject spawnBallParticle;
	public Vector3 spawnParticlesPos;
	public float spawnBallDelay = 1f;
	[Space(5)]
	public GameObject victoryParticle;

	//SFX --------------------
	[Header("SFX")]
	[Space(10)]
	[Space(10)]
	public bool soundOff;

	public GameMusic gameMusic;
	[Space(5)]
	public AudioSource sfxSkull;
	public AudioSource sfxLoot;
	public AudioSource sfxInstantiateBall;
	public AudioSource sfxBallDead;
	public AudioSource sfxDeadbox;
	public AudioSource sfxSpeedUp;
	public AudioSource sfxSlowDown;

	//VARIABLES -------------
	[Space(5)]
	private int loot = 0;
	/// <summary>
	/// Prefab index into ball; InitiateBall sets it from a deck slot and OnPointerUp spawns it.
	/// </summary>
	private int ballID; 

	private GameObject content;

	private BallEvents ballIv;


	/// <summary>
	/// Coins picked up this run; it is added to Player.bonusfeature1 on completion and also indexes
	/// coinsICO.
	/// </summary>
	private int coin = 0;

	/// <summary>
	/// Makes the level 1 tutorial step fire only on the first spawn.
	/// </summary>
	private bool tut = true;

	// Use this for initialization
	void Start () {


		// Owners of the bonus slot get a fourth ball and the fourth deck image shown.
		if (Player.bonusSlot == 1) {
			balls = 4;
			bonusBallSlot.SetActive(true);
			deck4Image.sprite = ballImages [Player.deckSlot4];

		}


		deck1Image.sprite = ballImages [Player.deckSlot1];
		deck2Image.sprite = ballImages [Player.deckSlot2];
		deck3Image.sprite = ballImages [Player.deckSlot3];

		InitLevel ();
		InitSkin ();

	}

	private void InitLevel(){


		NewAdMobInit.instance.ShowInterstitial();
		Player.lastLevel = Player.levelSelected;

		// Past the last level the session switches to the menu and lastLevel is reset.
		if(Player.levelSelected > Player.totalLevels){

			Player.lastLevel = 0;
			LoadLevel ("Menu");

		}else{

		// The folder follows the level number: up to 100 from Levels, 101 to 150 from
		// Levels_Pack1, 151 and up from Levels_Pack2. Level 120 loads "Levels_Pack1/Level120".
		if(Player.levelSelected <= 100){
			content =(GameObject)Resources.Load ("Levels/Level" + Player.levelSelected);

		}else if(Player.levelSelected >= 101 && Player.levelSelected <= 150){
			content =(GameObject)Resources.Load ("Levels_Pack1/Level" + Player.levelSelected);

		}else if(Player.levelSelected >= 151){
			content =(GameObject)Resources.Load ("Levels_Pack2/Level" + Player.levelSelected);
		}

		if (content == null) {
			Debug.Log ("content = null");
		} else {
		levelText.text = Player.levelSelected.ToString ();

		Instantiate (content);

		// Reuses a banner that is already loaded, otherwise requests a new one.
		if(NewAdMobInit.instance.bannerLoaded)
		{
			NewAdMobInit.instance.ShowBanner();
		}else
		{
			NewAdMobInit.instance.CreateBanner();
		}
		}
		
		}

		//SOUND CONFIG --------------------------
		if (PlayerPrefs.GetInt ("sound") == 0) {
			// A stored sound value of 0 mutes every SFX call; this check runs on every path,
			// including after the menu redirect.
			soundOff = true;
		}
	}

	private void InitSkin(){

		int lvl = Player.levelSelected;

		// There are seven levels per skin up to level 77, so level 15 gets skin 2. Levels 78–92,
		// 93–100 and 101–150 each get one more skin, and above 150 the material is left unchanged.
		if (lvl <= 7) {
			tableRenderer.material = tableSkins[0];

		}else if(lvl > 7 && lvl <= 14){
			tableRenderer.material = tableSkins[1];

		}else if(lvl > 14 && lvl <= 21){
			tableRenderer.material = tableSkins[2];

		}else if(lvl > 21 && lvl <= 28){
			tableRenderer.material = tableSkins[3];

		}else if(lvl > 28 && lvl <= 35){
			tableRenderer.material = tableSkins[4];

		}else if(lvl > 35 && lvl <= 42){
			tableRenderer.material = tableSkins[5];

		}else if(lvl > 42 && lvl <= 49){
			tableRenderer.material = tableSkins[6];

		}else if(lvl > 49 && lvl <= 56){
			tableRenderer.material = tableSkins[7];

		}else if(lvl > 56 && lvl <= 63){
			tableRenderer.material = tableSkins[8];

		}else if(lvl > 63 && lvl <= 70){
			tableRenderer.material = tableSkins[9];

		}else if(lvl > 70 && lvl <= 77){
			tableRenderer.material = tableSkins[10];

		}else if(lvl > 77 && lvl <= 92){
			tableRenderer.material = tableSkins[11];

		}else if(lvl > 92 && lvl <= 100){
			tableRenderer.material = tableSkins[12];

		}else if(lvl > 100 && lvl <= 150){
			tableRenderer.material = tableSkins[13];

		}

	}


	//-----------------------------------------------------

	public void AddBallInfo(){
		// Called from each MiniBall's Start, so every spawned ball raises the count that BallDeath
		// later lowers.
		balls++;
	}

	
	public void SkullHit(){
		skullHited = true;

		// Locks all four deck buttons so no further ball can be chosen once the skull is hit.
		btn1.interactable = false;
		btn2.interactable = false;
		btn3.interactable = false;
		btn4.interactable = false;

	}

	public void LevelCompleted(){

		victoryParticle.SetActive (true);

		// Stars are written only when this run's loot beats the stored best for the level.
		int savedStars = Player.GetStars (Player.levelSelected);//LVL MAX ESTRELAS


		int coins = Player.bonusfeature1;

		Player.bonusfeature1 = (coins + coin);
		Player.Save ();

		//LEVEL COMPLETED
		if (Player.levelSelected > Player.lvlsPassed) {
			Player.lvlsPassed = Player.levelSelected;
			}

		if (loot > savedStars) {
			Player.AddStars (Player.levelSelected, loot);
			Player.Save ();

		}

		LockNextLevel ();
		StartCoroutine("WinPanelDelay");

	}

	/// <summary>
	/// Waits panelWinDelay, then clears remaining balls and shows the win panel. The star image is
	/// indexed by loot, so stars needs one entry per possible loot count, including zero.
	/// </summary>
	private IEnumerator WinPanelDelay(){

		NewAdMobInit.instance.HideBanner();
		yield return new WaitForSeconds (panelWinDelay);
		KillBall ();
		gameMusic.Victory ();
		panelWin.SetActive (true);
		stars [loot].SetActive (true);

	}

	private IEnumerator LosePanelDelay(){
		NewAdMobInit.instance.HideBanner();
		yield return new WaitForSeconds (panelLoseDelay);
		gameMusic.Lose ();
		panelLose.SetActive (true);

	}

	//Bloqueia o próximo level caso o jogador não tenha estrelas suficientes
	private void LockNextLevel(){
		int lvl = Player.levelSelected;
		int totalStars = Player.GetAllStars();

		// The gates at levels 21, 42, 63 and 84 each need 40 more total stars. Finishing level 42
		// with 75 stars hides Next and shows "75/80".
		if (lvl == 21 && totalStars < 40) {
			nextLevelButton.SetActive(false);
			worldLockText.text = "Collect 40 stars to unlock World 2! ";

			StarsCounter.SetActive(true);
			StarsCounterText.text = totalStars + "/40";
		}

		if (lvl == 42 && totalStars < 80) {
			nextLevelButton.SetActive(false);
			worldLockText.text = "Collect 80 stars to unlock World 3! ";

			StarsCounter.SetActive(true);
			StarsCounterText.text = totalStars + "/80";
		}
		
		if (lvl == 63 && totalStars < 120) {
			nextLevelButton.SetActive(false);
			worldLockText.text = "Collect 120 stars to unlock World 4! ";

			StarsCounter.SetActive(true);
			StarsCounterText.text = totalStars + "/120";
		}

		if (lvl == 84 && totalStars < 160) {
			nextLevelButton.SetActive(false);
			worldLockText.text = "Collect 160 stars to unlock World 5! ";

			StarsCounter.SetActive(true);
			StarsCounterText.text = totalStars + "/160";
		}

		// Level 100 needs the bonus world bought rather than a star total.
		if (lvl == 100 && Player.bonusWord1 == 0) {
			nextLevelButton.SetActive(false);
			worldLockText.text = "Buy World 6 to play!";
			
		}

	}
	
	public void OnPointerUp()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;


		// Default spawn point, kept when the ray misses or hits anything not tagged Launcher.
		Vector3 pos = startBallPos;

		//GERANDO BOLA NO LANÇADOR PARA EVITAR QUE ELA CAIA DO TABULEIRO
		if(Physics.Raycast(ray, out hit, 100)){
			
			if(hit.collider.gameObject.tag == "Launcher"){
				
				pos = hit.point;
				// Flattened to the table plane, matching the launcher marker's height.
				pos.y = 0;

			}

		}
		//GERANDO BOLA NO LANÇADOR PARA EVITAR QUE ELA CAIA DO TABULEIRO

		Instantiate (ball[ballID], pos, Quaternion.identity);

		// On level 1, only the first spawn advances the tutorial.
		if (tut && Player.levelSelected == 1) {
			FindObjectOfType<Tutorial>().tutorial2();
			tut = !tut;
		}

		
		
		
	}

	/// <summary>
	/// Buttons 0 to 3 map to deck slots 1 to 4; any other ID keeps the previous ballID.
	/// </summary>
	public void InitiateBall(int btnID){

		switch (btnID) {
		case 0:
			
			ballID = Player.deckSlot1;
			
			break;
		case 1:
			
			ballID = Player.deckSlot2;
			
			break;
		case 2:
			
			ballID = Player.deckSlot3;
			
			break;
			
		case 3:
			
			ballID = Player.deckSlot4;
			
			break;


		}

	}

	//-------------------------------------------------------------------

	public void BallDeath(){

		// A loss needs both no balls left and no skull hit; the first death after the hit calls
		// LevelCompleted, and the destroy button, locked then, keeps it from running again.
		balls--;

		if(skullHited && destroyBallButton.interactable){
			destroyBallButton.interactable = false;

			LevelCompleted();
		}

		if(balls <= 0 && !skullHited){

			StartCoroutine("LosePanelDelay");

		}
		
	}
	
	public void LootCollected(){
		loot++;
	}

	public void CoinCollected(){
		coin++;
		// coin is raised first, so the first coin lights coinsICO[1] and index 0 is never set
		// here.
		coinsICO[coin].SetActive(true);
	}
	
	public void NextLevel(){
		Player.levelSelected++;
		// Reloading the same scene reruns Start, so InitLevel loads the incremented level's
		// prefab.
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void RestartLevel(){
		Application.LoadLevel (Application.loadedLevel);
	}

	public void LoadLevel(string levelToLoad){
		NewAdMobInit.instance.HideBanner();
		Application.LoadLevel (levelToLoad);
	}

	public void KillBall(){
		// FindObjectOfType returns a single object, so each call removes at most one BallEvents
		// and one MiniBall.
		if (FindObjectOfType<BallEvents>() != null) 
			{ 
			FindObjectOfType<BallEvents>().DestroyBall();
			}
		if (FindObjectOfType<MiniBall>() != null) 
			{
			FindObjectOfType<MiniBall>().DestroyBall();
			}


	}

	/// <summary>
	/// Codes 1 to 7 map to the clips below; other codes, or sound turned off, play nothing.
	/// </summary>
	public void SFX(int sound){

		if (!soundOff) {
		switch (sound) {
			case 1:
				sfxSkull.Play ();
				break;
			case 2:
				sfxLoot.Play ();
				break;
			case 3:
				sfxInstantiateBall.Play ();
				break;
			case 4:
				sfxBallDead.Play ();
				break;
			case 5:
				sfxDeadbox.Play();
				break;
			case 6:
				sfxSpeedUp.Play();
				break;
			case 7:
				sfxSlowDown.Play();
				break;
			}
		}
	}


}
