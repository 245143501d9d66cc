/*
 * Represents one ball card in the inventory. Locking or deactivating the card dims its images to
 * half alpha and stops dragging, and activating it restores full alpha and dragging. A locked card
 * marked cardToBuy shows a price button, and Buy hands the purchase to DeckManager before
 * reactivating the card.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BallSlot : MonoBehaviour {

	public bool cardToBuy;

	[Space(10)]
	[Header("Price Settings")]
	[Space(5)]
	public int cardPrice;

	[Space(10)]
	[Header("UI")]
	[Space(5)]
	public GameObject priceButton;
	Button priceButton_btn;
	public Text cardPriceText;
	public Text descText;
	[Space(5)]
	public Image img;
	public Image imgCard;
	
	[Space(5)]
	[Space(10)]
	[Header("Descriptions")]
	public string lockDesc;
	public string normalDesc;

	[Header("Can't touch this!")]
	[Space(10)]
	public DragMe dragme;
	public int slotId;
	[Space(10)]
	public int locked;
	public DeckManager deckMan;

	void Start () {

		if(locked == 0){
			descText.text = normalDesc;
		}

	}

	public void BallLocked(){

		locked = 1;

		dragme.enabled = false;

		Color tmp = img.color;
		Color tmpCard = imgCard.color;
		tmp.a = 0.5f;
		tmpCard.a = 0.5f;
		descText.text = lockDesc;		
		img.color = tmp;
		imgCard.color = tmpCard;

		if (cardToBuy) {
			priceButton.SetActive(true);
			priceButton_btn = priceButton.GetComponent<Button>();
			cardPriceText.text = cardPrice.ToString();
			if (cardToBuy) {
				// The button is usable only when the balance covers the price, so a price of 100
				// against a balance of 99 leaves it disabled.
				if (Player.bonusfeature1 >= cardPrice) {
					priceButton_btn.interactable = true;
				} 
				else {
					priceButton_btn.interactable = false;
				}
			}
		}
	
	}
	
	public void BallActive() {

		dragme.enabled = true;
		Color tmp = img.color;
		Color tmpCard = imgCard.color;
		tmp.a = 1;
		tmpCard.a = 1;
		img.color = tmp;
		imgCard.color = tmpCard;

	}

	public void BallInActive() {

		Color tmp = img.color;
		Color tmpCard = imgCard.color;
		tmp.a = 0.5f;
		tmpCard.a = 0.5f;
		img.color = tmp;
		imgCard.color = tmpCard;
		// Dragging is switched off only after 0.2 seconds, through WaitToLock.
		StartCoroutine ("WaitToLock");

	}

	IEnumerator WaitToLock(){

		yield return new WaitForSeconds(0.2f);
		dragme.enabled = false;
	}

	public void Buy(){
		// DeckManager deducts the price before the card is re-enabled and the button hidden.
		deckMan.BuyCard(slotId, cardPrice);
		BallActive();
		priceButton.SetActive(false);
	}

}
