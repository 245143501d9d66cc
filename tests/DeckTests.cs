/*
 * Drives the deck screen end to end. Deck builds nine ball cards and four drop slots the way a
 * scene would, then lets 0.3 s pass so their start-up has run. Drag plays the event system's order
 * of calls by hand (begin, drag, enter, drop, end) and checks the floating icon on the way. The
 * tests then read Player, PlayerPrefs and the card and slot images to see which balls are owned,
 * what the deck holds and what a purchase costs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DeckTests : Host {
	DeckManager dm;
	/// <summary>
	/// Sized 5 so slot ids 1 to 4 index it directly; index 0 stays null.
	/// </summary>
	DropMe[] slots = new DropMe[5];

	/// <summary>The deck screen: ball 2 and 3 owned, deck 2, 1, 0, 150 coins, card 8 for sale at 100.</summary>
	void Deck() {
		Player.ball2 = Player.ball3 = 1;
		Player.deckSlot1 = 2; Player.deckSlot2 = 1;
		Player.bonusfeature1 = 150;
		dm = Make<DeckManager>();
		dm.cardsToBuyscrollViev = new GameObject("buy");
		dm.bonusSlot = new GameObject("bonus");
		dm.deck1Image = Make<Image>(); dm.deck2Image = Make<Image>(); dm.deck3Image = Make<Image>(); dm.deck4Image = Make<Image>();
		dm.ballImages = new Sprite[9];
		dm.ballSlot = new BallSlot[9];
		var canvas = new GameObject("Canvas");
		// Each card carries its own image, DragMe, texts and a hidden buy button. Every card is
		// priced at 100, but only card 8 is for sale.
		for (int i = 0; i < 9; i++) {
			dm.ballImages[i] = new Sprite { name = "Ball" + i };
			var card = Make<Image>(i.ToString(), canvas);
			card.sprite = dm.ballImages[i];
			var slot = dm.ballSlot[i] = card.gameObject.AddComponent<BallSlot>();
			slot.dragme = card.gameObject.AddComponent<DragMe>();
			slot.img = card;
			slot.imgCard = Make<Image>("card", card.gameObject);
			slot.descText = Make<Text>("desc", card.gameObject);
			slot.cardPriceText = Make<Text>("price", card.gameObject);
			slot.priceButton = Make<Button>("buy", card.gameObject).gameObject;
			slot.priceButton.SetActive(false);
			slot.lockDesc = "locked";
			slot.slotId = i;
			slot.deckMan = dm;
			slot.cardToBuy = i == 8;
			slot.cardPrice = 100;
		}
		for (int k = 1; k <= 4; k++) {
			// As a scene loads it: the fields are set before the slot is enabled.
			var go = new GameObject("slot" + k);
			go.SetActive(false);
			slots[k] = go.AddComponent<DropMe>();
			slots[k].containerImage = go.AddComponent<Image>();
			slots[k].receivingImage = Make<Image>("receiving", go);
			slots[k].slotId = k;
			go.SetActive(true);
		}
		// Lets the cards and slots run their start-up, so locks, dimming and deck images are set
		// before any test reads them.
		Scene.Run(0.3f);
	}

	/// <summary>As the event system drags: only an enabled DragMe takes the drag.</summary>
	void Drag(int ball, int slot) {
		var card = dm.ballSlot[ball].dragme;
		// A locked or in-deck card has its DragMe off, so the drag silently does nothing. The
		// locked-card case relies on this.
		if (!card.enabled) return;
		var data = new PointerEventData { pointerDrag = card.gameObject, position = new Vector2(3, 4) };
		card.OnBeginDrag(data);
		card.OnDrag(data);
		var icon = GameObject.Find("icon").GetComponent<Image>();
		Assert.Equal("Ball" + ball, icon.sprite.name);
		// Under the card's canvas, and letting the pointer through to the slot below.
		Assert.Equal("Canvas", icon.transform.parent.name);
		Assert.False(icon.raycastTarget);
		// Entering a slot while holding a card highlights it yellow; the drop then takes the card
		// and the end clears the icon.
		slots[slot].OnPointerEnter(data);
		Assert.Equal(Color.yellow, slots[slot].containerImage.color);
		slots[slot].OnDrop(data);
		card.OnEndDrag(data);
		// Gives the slot and cards time to refresh after the drop.
		Scene.Run(0.3f);
	}

	[Fact]
	public void DeckScreenShowsTheDeckDimsDeckBallsAndLocksUnownedOnes() {
		Deck();
		// The deck 2, 1, 0 shows in the first three slot images in that order.
		Assert.Equal("Ball2 Ball1 Ball0", dm.deck1Image.sprite.name + " " + dm.deck2Image.sprite.name + " " + dm.deck3Image.sprite.name);
		Assert.False(dm.bonusSlot.activeSelf && dm.cardsToBuyscrollViev.activeSelf);
		// Ball 2 sits in the deck, so its card is at half alpha and can't be dragged. Ball 3 is
		// owned and out of the deck, so it can.
		Assert.Equal(0.5f, dm.ballSlot[2].img.color.a);
		Assert.False(dm.ballSlot[2].dragme.enabled);
		Assert.Equal(1, dm.ballSlot[1].img.color.a);
		Assert.True(dm.ballSlot[3].dragme.enabled);
		// Balls 4 to 8 are unowned, so they are locked, undraggable and show the lock text.
		for (int i = 4; i <= 8; i++) {
			Assert.Equal(1, dm.ballSlot[i].locked);
			Assert.False(dm.ballSlot[i].dragme.enabled);
			Assert.Equal("locked", dm.ballSlot[i].descText.text);
		}
		// Only card 8, the one for sale, shows its price button. The button is enabled because 150
		// coins cover the 100 price.
		Assert.False(dm.ballSlot[7].priceButton.activeSelf);
		Assert.True(dm.ballSlot[8].priceButton.activeSelf);
		Assert.Equal("100", dm.ballSlot[8].cardPriceText.text);
		Assert.True(dm.ballSlot[8].priceButton.GetComponent<Button>().interactable);
	}

	[Fact]
	public void DraggingACardOntoASlotSwapsTheBallAndSavingKeepsTheDeck() {
		Deck();
		// Dropping ball 3 into slot 1 replaces ball 2 there.
		Drag(3, 1);
		Assert.Equal("Ball3", slots[1].receivingImage.overrideSprite.name);
		Assert.Equal(Color.white, slots[1].containerImage.color);
		Assert.Equal(3, Player.deckSlot1);
		Assert.False(dm.ballSlot[3].dragme.enabled);
		// The swapped-out ball gets its full alpha and dragging back, while ball 3 is now blocked.
		Assert.Equal(1, dm.ballSlot[2].img.color.a);
		Assert.True(dm.ballSlot[2].dragme.enabled);
		Assert.False(GameObject.Find("icon"));
		// SaveDeck writes the in-memory deck to PlayerPrefs under deckSlot1.
		dm.SaveDeck();
		Assert.Equal(3, PlayerPrefs.GetInt("deckSlot1"));
		// Ball 5 is locked, so its drag never starts and slot 2 keeps ball 1.
		Drag(5, 2);
		Assert.Equal(1, Player.deckSlot2);
		// An enter followed by an exit with no drop returns the slot to white.
		var data = new PointerEventData { pointerDrag = dm.ballSlot[2].gameObject };
		slots[2].OnPointerEnter(data);
		slots[2].OnPointerExit(data);
		Assert.Equal(Color.white, slots[2].containerImage.color);
	}

	[Fact]
	public void BuyingACardTakesThePriceAndOwnsBallEight() {
		Deck();
		// 150 coins less the 100 price leaves 50. Ball 8 is saved as owned, its card unlocks and
		// the buy button hides, so it can then be dragged into slot 3.
		dm.ballSlot[8].Buy();
		Assert.Equal(50, Player.bonusfeature1);
		Assert.Equal(1, PlayerPrefs.GetInt("ball8"));
		Assert.True(dm.ballSlot[8].dragme.enabled);
		Assert.False(dm.ballSlot[8].priceButton.activeSelf);
		Drag(8, 3);
		Assert.Equal(8, Player.deckSlot3);
	}

	[Fact]
	public void ACardDearerThanTheCoinsCantBeBought() {
		Deck();
		// With coins lowered to 99, below the 100 price, re-running the lock check leaves the buy
		// button disabled.
		Player.bonusfeature1 = 99;
		dm.ballSlot[8].BallLocked();
		Assert.False(dm.ballSlot[8].priceButton.GetComponent<Button>().interactable);
	}
}
