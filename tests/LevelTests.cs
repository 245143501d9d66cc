/*
 * Plays through whole levels. Level builds the scene for a level number, Spawn puts deck balls on
 * the table, and the tests drive pointer input, contacts and time to check launching, scoring,
 * panels, sound and ads. Results are read back from the level manager's fields, Player,
 * PlayerPrefs, Application.requested (the scene last asked for) and the ad counters. Scene.Reset
 * and Scene.Load separate a second level from the first; otherwise each test stays in one scene.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class LevelTests : Host {
	[Fact]
	public void LoadingScreenAsksForTheMenuOnlyAfterItsTime() {
		Make<LoadingStart>().timeToloadMenu = 1;
		// At 0.9 s no scene has been asked for yet; by 1.1 s, past the 1 s set, the menu has.
		Scene.Run(0.9f);
		Assert.Null(Application.requested);
		Scene.Run(0.2f);
		Assert.Equal("Menu", Application.requested);
	}

	[Fact]
	public void LevelStartShowsTheLevelItsSkinAndTheSavedDeck() {
		Player.deckSlot1 = 2; Player.deckSlot2 = 3; Player.deckSlot3 = 4; Player.deckSlot4 = 5;
		// Without the bonus slot owned, the fourth deck image and button stay hidden. After a
		// reset with bonusSlot set they show, and four balls are counted.
		var lm = Level(120);
		Assert.False(lm.deck4Image.gameObject.activeInHierarchy || lm.btn4.gameObject.activeInHierarchy);
		Scene.Reset();
		Player.bonusSlot = 1;
		lm = Level(120);
		Assert.True(lm.deck4Image.gameObject.activeInHierarchy && lm.btn4.gameObject.activeInHierarchy);
		Assert.NotNull(GameObject.Find("Level120(Clone)"));
		Assert.Equal("120", lm.levelText.text);
		// Level 120 falls in the last skin band, 101 and up.
		Assert.Equal("Skin13", lm.tableRenderer.material.name);
		Assert.Equal("Ball2 Ball3 Ball4 Ball5", string.Join(" ", new[] { lm.deck1Image, lm.deck2Image, lm.deck3Image, lm.deck4Image }.Select(i => i.sprite.name)));
		Assert.True(lm.bonusBallSlot.activeSelf);
		Assert.Equal(4, lm.balls);
	}

	/// <summary>
	/// Each pair sits on or next to a band edge: levels up to 7 use skin 0, 8 starts skin 1, 78 to
	/// 92 use 11, 93 to 100 use 12, and 101 to 150 use 13.
	/// </summary>
	[Theory]
	[InlineData(7, 0)] [InlineData(8, 1)] [InlineData(30, 4)] [InlineData(77, 10)] [InlineData(78, 11)]
	[InlineData(92, 11)] [InlineData(93, 12)] [InlineData(100, 12)] [InlineData(101, 13)] [InlineData(150, 13)]
	public void TableSkinsComeInBands(int level, int skin) {
		Assert.Equal("Skin" + skin, Level(level).tableRenderer.material.name);
	}

	[Fact]
	public void ALevelPastTheLastAsksForTheMenu() {
		// Level 151 is past the last. The menu is asked for, lastLevel drops to 0 and the level
		// text is never written.
		var lm = Level(151);
		Assert.Equal("Menu", Application.requested);
		Assert.Equal(0, Player.lastLevel);
		Assert.Null(lm.levelText.text);
	}

	[Fact]
	public void DeckButtonThenTapPutsThatBallWhereTappedOrAtTheStart() {
		Player.deckSlot2 = 4;
		var lm = Level(1);
		// Deck button 1 picks the second deck slot, ball 4, and the tap at (0.5, -0.6) places it
		// there. The guide moves from Step1 to Step2.
		var ball = Spawn(lm, 1, 0.5f, -0.6f);
		Assert.Equal("Ball_4(Clone)", ball.name);
		Assert.Equal(new Vector3(0.5f, 0, -0.6f).ToString(), ball.transform.position.ToString());
		Assert.False(GameObject.Find("Step1"));
		Assert.True(GameObject.Find("Step2"));
		// With button 0 and a tap at (1, 2.5), the ball appears at startBallPos instead of the
		// tapped spot.
		Assert.Equal(lm.startBallPos, Spawn(lm, 0, 1, 2.5f).transform.position);
	}

	[Fact]
	public void DraggedBallFollowsThePointerThenFlingsWithTheLastFrames() {
		var ball = Spawn(Level(2));
		ball.SendMessage("OnMouseDown");
		for (int i = 0; i < 5; i++) {
			// Each frame the pointer sits 0.1 ahead of the ball in z, so five frames move it 0.5
			// in all, ending at z -0.3.
			Point(ball.transform.position + new Vector3(0, 0, 0.1f));
			Scene.Frame(0.02f);
		}
		Assert.Equal(-0.3f, ball.transform.position.z, 3);
		// Release flings the ball at speed 6, taken from its last frames' motion, and marks it
		// started.
		ball.SendMessage("OnMouseUp");
		Assert.Equal(6, ball.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(ball.GetComponent<DragBall>().started);
	}

	[Fact]
	public void LaunchIsCappedAtMaxSpeedAndTooShortADragStaysPut() {
		var lm = Level(2);
		var db = Spawn(lm).GetComponent<DragBall>();
		// A 0.03 pull is too short, so the ball doesn't start and stays the active ball. A pull of
		// 5 is capped at speed 30 and clears the active ball.
		db.Launch(new Vector3(0, 0, 0.03f));
		Assert.False(db.started);
		Assert.Same(db, DragBall.activeBall);
		db.Launch(new Vector3(0, 0, 5));
		Assert.Equal(30, db.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.Null(DragBall.activeBall);
		// Once the ball is launched, pressing on it again doesn't move it.
		Point(db.transform.position + new Vector3(0, 0, 0.1f));
		var pos = db.transform.position;
		db.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(pos, db.transform.position);
	}

	[Fact]
	public void AHardHitShakesTheCameraAndItComesBack() {
		var ball = Spawn(Level(2));
		var cam = Camera.main.transform;
		var rest = cam.position;
		// A hit at relative speed 8 knocks the camera 0.1 back along z; within 1 s it is back at
		// rest.
		ball.SendMessage("OnCollisionEnter", new Collision(Box("Wall"), new Vector3(0, 0, 8), new Vector3(0, 0, -1)));
		Assert.Equal(rest.z - 0.1f, cam.position.z, 3);
		Scene.Run(1);
		Assert.Equal(rest.z, cam.position.z, 3);
	}

	[Fact]
	public void LauncherAimsAlongTheLaunchVectorThenLaunches() {
		var ball = Spawn(Level(2));
		var launcher = GameObject.Find("Launcher");
		var line = Object.FindObjectOfType<Trajectory>().line;
		// Pointing at z -1.15 places the marker there and shows the aiming line.
		Point(new Vector3(0, 0, -1.15f));
		launcher.SendMessage("OnMouseDown");
		launcher.SendMessage("OnMouseDrag");
		Assert.Equal(new Vector3(0, 0, -1.15f).ToString(), GameObject.Find("LauncherMarker").transform.position.ToString());
		Assert.True(line.enabled);
		// The line stops at the star's near face, the first collider on the way.
		Assert.Equal(0.15f, line.GetPosition(1).z, 3);
		// Releasing launches the waiting ball at 10.5 along z and hides the line.
		launcher.SendMessage("OnMouseUp");
		Assert.Equal(10.5f, ball.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.False(line.enabled);
	}

	[Fact]
	public void LauncherDoesNothingWithNoBallWaiting() {
		Level(2);
		// With no ball spawned, the drag neither shows the marker nor draws any line point.
		Point(new Vector3(0, 0, -1));
		GameObject.Find("Launcher").SendMessage("OnMouseDrag");
		Assert.False(GameObject.Find("LauncherMarker").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0, Object.FindObjectOfType<Trajectory>().line.positionCount);
	}

	[Fact]
	public void ALaunchedBallSlowsStopsAndDiesOnce() {
		var lm = Level(2);
		var ball = Spawn(lm);
		// After a 0.1 pull the ball is still there at 2 s and gone by 5 s. The count drops by
		// exactly one, to 2.
		ball.GetComponent<DragBall>().Launch(new Vector3(0, 0, 0.1f));
		Scene.Run(2);
		Assert.True(ball);
		Scene.Run(3);
		Assert.False(ball);
		Assert.Equal(2, lm.balls);
	}

	[Fact]
	public void ReboundBallsDeadBoxesAndPads() {
		// Ball 1 is the kind tested here, both for the pads and for dying after rebounds.
		Player.deckSlot1 = 1;
		var lm = Level(2);
		var ball = Spawn(lm);
		var rb = ball.GetComponent<Rigidbody>();
		rb.velocity = new Vector3(0, 0, 2);
		// From 2 along z, speedUp gives 60 and slowDown then gives -30.
		LevelScene.Contact(ball, Box("speedUp", true));
		Assert.Equal(60, rb.velocity.z, 3);
		LevelScene.Contact(ball, Box("slowDown", true));
		Assert.Equal(-30, rb.velocity.z, 3);
		var wall = Box("Wall", false, "wall");
		// The first two hits, a wall and a normal box, leave the count at 3. The third, the wall
		// again, costs the ball and brings the count to 2.
		LevelScene.Contact(ball, wall);
		LevelScene.Contact(ball, Box("Box", false, "NormalBox"));
		Assert.Equal(3, lm.balls);
		LevelScene.Contact(ball, wall);
		Assert.Equal(2, lm.balls);
		// A second ball dies on a DeadBox after one frame, bringing the count to 1.
		var other = Spawn(lm);
		LevelScene.Contact(other, Box("DeadBox", false, "DeadBox"));
		Scene.Frame(0.02f);
		Assert.False(other);
		Assert.Equal(1, lm.balls);
	}

	[Fact]
	public void ADefragmentableBallSplitsIntoMiniBallsAndDies() {
		Player.deckSlot1 = 5;
		var lm = Level(2);
		var ball = Spawn(lm);
		// Ball 5 launched with a 0.5 pull splits by 0.4 s, raising the count to 5. The minis head
		// straight along +z, and the flag is cleared so the ball can't split again; by 1 s the
		// original is gone.
		ball.GetComponent<DragBall>().Launch(new Vector3(0, 0, 0.5f));
		Scene.Run(0.4f);
		Assert.Equal(5, lm.balls);
		var v = Object.FindObjectOfType<MiniBall>().ballRigibody.velocity;
		Assert.True(v.x == 0 && v.z > 0);
		Assert.False(ball.GetComponent<BallEvents>().defragmentable);
		Scene.Run(0.6f);
		Assert.False(ball);
	}

	[Fact]
	public void MiniBallsCountObeyThePadsAndDie() {
		var lm = Level(2);
		// The mini ball prefab comes from ball 5's BallEvents; one mini in the scene makes the
		// count 4.
		var prefab = lm.ball[5].GetComponent<BallEvents>().defPrefab;
		var mini = Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
		var rb = mini.GetComponent<Rigidbody>();
		rb.velocity = new Vector3(0, 0, 1);
		Scene.Frame(0.02f);
		Assert.Equal(4, lm.balls);
		LevelScene.Contact(mini, Box("speedUp", true));
		// Pads push minis as they push balls: above 20 after speedUp and below -10 after slowDown.
		// A DeadBox removes the mini, bringing the count back to 3.
		Assert.True(rb.velocity.z > 20);
		LevelScene.Contact(mini, Box("slowDown", true));
		Assert.True(rb.velocity.z < -10);
		LevelScene.Contact(mini, Box("DeadBox", false, "DeadBox"));
		Scene.Frame(0.02f);
		Assert.False(mini);
		Assert.Equal(3, lm.balls);
		// A mini left still counts while it lasts (4 at 0.3 s). After a 0.5 s frame it has died
		// and the count is 3 again.
		var still = Object.Instantiate(prefab);
		Scene.Run(0.3f);
		Assert.Equal(4, lm.balls);
		Scene.Frame(0.5f);
		Assert.False(still);
		Assert.Equal(3, lm.balls);
	}

	[Fact]
	public void AStarCountsAsLootGoesAndVibrates() {
		// With vibration on, a star plays the loot sound, vibrates once and is gone by 0.3 s.
		// Completing the level then records 1 star for level 2.
		PlayerPrefs.SetInt("vibra", 1);
		var lm = Level(2, 1);
		var ball = Spawn(lm);
		var star = GameObject.Find("Star");
		LevelScene.Contact(ball, star);
		Assert.True(lm.sfxLoot.isPlaying);
		Assert.Equal(1, Handheld.vibrations);
		Scene.Run(0.3f);
		Assert.False(star);
		lm.LevelCompleted();
		Assert.Equal(1, Player.GetStars(2));
	}

	[Fact]
	public void OneStarInFourLeavesACoin() {
		// A fixed seed keeps the count repeatable. 200 stars at one in four gives about 50,
		// checked loosely as 30 to 70.
		Random.InitState(3);
		var ball = Spawn(Level(2));
		int coins = 0;
		for (int i = 0; i < 200; i++) {
			var star = Box("Star", true);
			star.AddComponent<Loot>().deadParticlePrefab = star;
			Scene.Frame(0.02f);
			LevelScene.Contact(ball, star);
			var coin = GameObject.Find("LOOT2(Clone)");
			// Each coin is removed once counted, so the next Find sees only the new one.
			if (coin) { coins++; Object.Destroy(coin); }
		}
		Assert.InRange(coins, 30, 70);
	}

	[Fact]
	public void ACoinCountsLightsTheNextIconAndGoes() {
		var lm = Level(2);
		var coin = GameObject.Find("Coin");
		LevelScene.Contact(Spawn(lm), coin);
		Scene.Frame(0.02f);
		Assert.False(coin);
		// The first coin lights coinsICO[1], and completing the level adds it to bonusfeature1.
		Assert.True(lm.coinsICO[1].activeSelf);
		lm.LevelCompleted();
		Assert.Equal(1, Player.bonusfeature1);
	}

	[Fact]
	public void TheDeathAfterTheSkullHitWinsTheLevel() {
		// Before this run: a saved best of 2 stars, 10 coins and one level passed.
		PlayerPrefs.SetInt("stars2", 2);
		Player.bonusfeature1 = 10; Player.lvlsPassed = 1;
		var lm = Level(2);
		var ball = Spawn(lm);
		LevelScene.Contact(ball, GameObject.Find("Star"));
		// The skull hit disables all four deck buttons.
		lm.SkullHit();
		Assert.False(lm.btn1.interactable || lm.btn2.interactable || lm.btn3.interactable || lm.btn4.interactable);
		LevelScene.Contact(ball, GameObject.Find("Coin"));
		ball.GetComponent<BallEvents>().DestroyBall();
		// The death after the skull hit wins the level. Coins 10 + 1 are saved as 11, lvlsPassed
		// goes to 2, and the saved 2 stars are kept even though only 1 was taken this run.
		lm.BallDeath();
		Assert.Equal(11, PlayerPrefs.GetInt("bonusfeature1"));
		Assert.Equal(2, Player.lvlsPassed);
		Assert.Equal(2, Player.GetStars(2));
		Assert.False(lm.panelWin.activeSelf);
		// The win panel appears only after about a second, with the second star lit, the victory
		// clip and the next-level button.
		Scene.Run(1.1f);
		Assert.True(lm.panelWin.activeSelf);
		Assert.True(lm.stars[1].activeSelf);
		Assert.Equal("victory", lm.gameMusic.audioSource.clip.name);
		Assert.True(lm.nextLevelButton.activeSelf);
	}

	/// <summary>
	/// Levels 21, 42, 63 and 84 end a world, and the stars1 total must reach a mark: 40 opens 21
	/// and 160 opens 84, while 39, 79, 119 and 159 stay locked. Level 100 opens only with
	/// bonusWord1 set, whatever the stars.
	/// </summary>
	[Theory]
	[InlineData(21, 39, 0, false)] [InlineData(21, 40, 0, true)] [InlineData(42, 79, 0, false)] [InlineData(63, 119, 0, false)]
	[InlineData(84, 159, 0, false)] [InlineData(84, 160, 0, true)] [InlineData(100, 999, 0, false)] [InlineData(100, 0, 1, true)]
	public void WorldEndsLockTheNextLevelWithoutStarsOrWorldSix(int level, int stars, int world6, bool open) {
		PlayerPrefs.SetInt("stars1", stars);
		Player.bonusWord1 = world6;
		var lm = Level(level);
		lm.LevelCompleted();
		// Open means the next button shows and no lock text is written. The stars counter shows
		// only when locked below level 100.
		Assert.Equal(open, lm.nextLevelButton.activeSelf);
		Assert.Equal(open, lm.worldLockText.text == null);
		Assert.Equal(!open && level < 100, lm.StarsCounter.activeSelf);
	}

	[Fact]
	public void LosingTheLastBallOpensTheLosePanelAfterItsDelay() {
		var lm = Level(2);
		// With one ball left, its death opens the lose panel between 0.9 and 1.1 s and switches
		// the music to the lose clip.
		lm.balls = 1;
		Spawn(lm).GetComponent<BallEvents>().DestroyBall();
		Scene.Run(0.9f);
		Assert.False(lm.panelLose.activeSelf);
		Scene.Run(0.2f);
		Assert.True(lm.panelLose.activeSelf);
		Assert.Equal("lose", lm.gameMusic.audioSource.clip.name);
	}

	[Fact]
	public void PanelButtonsAskForTheNextOrSameLevelOrTheMenu() {
		// The loaded scene index is 2, so both next and restart ask for scene "2". Next first
		// raises levelSelected from 5 to 6, and restart leaves it at 6.
		Application.loadedLevel = 2;
		var lm = Level(5);
		lm.NextLevel();
		Assert.Equal(6, Player.levelSelected);
		Assert.Equal("2", Application.requested);
		Application.requested = null;
		lm.RestartLevel();
		Assert.Equal("2", Application.requested);
		Assert.Equal(6, Player.levelSelected);
		lm.LoadLevel("Menu");
		Assert.Equal("Menu", Application.requested);
		// Leaving for the menu hides the banner, read from NewAdMobInit's private banner field.
		Assert.False(Field<BannerView>(NewAdMobInit.instance, "banner").shown);
	}

	[Theory]
	[InlineData(1)] [InlineData(0)]
	public void SoundAndMusicFollowTheSettings(int on) {
		PlayerPrefs.SetInt("music", on);
		var lm = Level(2, on);
		var sources = new[] { lm.sfxSkull, lm.sfxLoot, lm.sfxInstantiateBall, lm.sfxBallDead, lm.sfxDeadbox, lm.sfxSpeedUp, lm.sfxSlowDown };
		// Codes 0 to 8 play the seven level sources only when the setting is on.
		for (int code = 0; code <= 8; code++) lm.SFX(code);
		Assert.All(sources, s => Assert.Equal(on == 1, s.isPlaying));
		var music = lm.gameMusic.audioSource;
		Assert.Equal(on == 1, music.isPlaying);
		// Music plays a song clip when on and is muted when off.
		Assert.Equal(on == 0, music.mute);
		Assert.Equal(on == 1, music.clip != null && music.clip.name.StartsWith("song"));
		var ball = Spawn(lm);
		// A ball's wall hit plays the ball's own source under the same setting.
		LevelScene.Contact(ball, Box("Wall", false, "wall"));
		Assert.Equal(on == 1, ball.GetComponent<AudioSource>().isPlaying);
		// Lose switches the clip whether or not music is on.
		lm.gameMusic.Lose();
		Assert.Equal("lose", music.clip.name);
	}

	[Fact]
	public void LevelStartShowsAnInterstitialAndABannerThatThePanelsHide() {
		var lm = Level(2);
		var ads = NewAdMobInit.instance;
		// Level start shows one interstitial, and the banner is loaded and shown.
		Assert.Equal(1, InterstitialAd.shows);
		var banner = Field<BannerView>(ads, "banner");
		Assert.True(banner.shown && ads.bannerLoaded);
		lm.balls = 1;
		// Losing the last ball hides the banner, and so does a win after ShowBanner has brought it
		// back.
		lm.BallDeath();
		Assert.False(banner.shown);
		ads.ShowBanner();
		lm.SkullHit();
		lm.BallDeath();
		Assert.False(banner.shown);
		// The next level: the ad object stays, shows the same banner again and a new interstitial.
		lm.NextLevel();
		Scene.Load();
		Level(3);
		// NewAdMobInit.instance survives the load with the same banner object, which shows again,
		// and a second interstitial is counted.
		Assert.Same(ads, NewAdMobInit.instance);
		Assert.Same(banner, Field<BannerView>(ads, "banner"));
		Assert.True(banner.shown);
		Assert.Equal(2, InterstitialAd.shows);
	}
}
