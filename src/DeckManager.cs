/*
 * Builds the deck screen from Player state. Start shows the chosen ball sprites, marks the deck
 * balls in the inventory through LockBalls, and locks unowned ball slots 2 to 8. LockBalls keeps
 * the current and previous ball id for each slot, so swapping a deck ball re-enables the replaced
 * one. BuyCard spends Player currency.
 */
using UnityEngine;
using UnityEngine.UI;


public class DeckManager : MonoBehaviour {

	[Header("Ball Sprites")]
	[Space(5)]
	public Sprite[] ballImages;

	[Space(5)]
	public GameObject cardsToBuyscrollViev;

	[Header("Deck Img")]
	[Space(10)]
	[Space(5)]
	public Image deck1Image;
	public Image deck2Image;
	public Image deck3Image;
	public Image deck4Image;
	[Header("Inventory Manager")]
	[Space(10)]
	public BallSlot[] ballSlot;

	[Header("Others")]
	[Space(5)]
	public static DeckManager instance;

	[Space(5)]
	public GameObject bonusSlot;

	[Space(5)]
	int[] ballCurrent = new int[5];
	int[] ballLast = new int[5];

	void Start () {
	
		instance = this;

		if (Player.bonusSlot == 1) {
			bonusSlot.SetActive(true);
			deck4Image.sprite = ballImages[Player.deckSlot4];
		}

		deck1Image.sprite = ballImages [Player.deckSlot1];
		deck2Image.sprite = ballImages [Player.deckSlot2];
		deck3Image.sprite = ballImages [Player.deckSlot3];

		LockBalls (1, Player.deckSlot1);
		LockBalls (2, Player.deckSlot2);
		LockBalls (3, Player.deckSlot3);

			if (Player.bonusSlot == 1) {
				LockBalls (4, Player.deckSlot4);
			}

		InitiateBalls ();

	}

	void InitiateBalls(){


		if(Player.ball2 == 0){
			ballSlot [2].BallLocked();	
		}
		
		if(Player.ball3 == 0){
			ballSlot [3].BallLocked();	
		}
		
		if(Player.ball4 == 0){
			ballSlot [4].BallLocked();	
		}
		
		if(Player.ball5 == 0){
			ballSlot [5].BallLocked();	
		}
		
		if(Player.ball6 == 0){
			ballSlot [6].BallLocked();	
		}
		
		if(Player.ball7 == 0){
			ballSlot [7].BallLocked();	
		}
		
		if(Player.ball8 == 0){
			ballSlot [8].BallLocked();	
		}

		//buy section
		cardsToBuyscrollViev.SetActive (false);

	}

	public void AddBallToDeck (int deckSlot, int ballId){
		// Slot numbers outside 1 to 4 change nothing.
		switch (deckSlot) {
		case 1:
			Player.deckSlot1 = ballId;
			break;
			
		case 2:
			Player.deckSlot2 = ballId;
			break;
			
		case 3:
			Player.deckSlot3 = ballId;
			break;

		case 4:
			Player.deckSlot4 = ballId;
			break;
		}
	}

	public void LockBalls(int slotId, int ballId){

		// Ids above 1 dim their inventory card, while id 1 is written to the deck without any
		// dimming.
		if (ballId > 1) {
			ballLast[slotId] = ballCurrent[slotId];

			ballCurrent[slotId] = ballId;
	
			ballSlot[ballId].BallInActive();
			AddBallToDeck(slotId, ballId);
		
		}
		else if (ballId == 1) {
			AddBallToDeck(slotId, ballId);

			ballLast [slotId] = ballCurrent [slotId];
			ballCurrent [slotId] = ballId;

		
		}

		// Swapping re-enables the replaced card: when slot 2 moves from ball 3 to ball 5, card 5
		// is dimmed and card 3 reactivated.
		if (ballCurrent [slotId] != ballLast [slotId]) {
			int lastBall = ballLast [slotId];
			if (lastBall >= 2) {
				ballSlot [lastBall].BallActive ();
			} 
		}

	}

	public void BuyCard(int slotID, int cardPrice){

		// The price is deducted for any id, but only id 8 marks a ball as owned and saves.
		Player.bonusfeature1 = Player.bonusfeature1 - cardPrice;
		//slots purchased from the store
		switch (slotID){
		case 8:
			Player.ball8 = 1;
			Player.Save ();
			break;
		default:
			break;
			}

	}

	public void SaveDeck(){
		Player.Save ();
	}
}
