/*
 * Builds a level scene for the host and returns its LevelManager, wiring by hand every reference
 * the game scripts read. Prefabs are marked as assets so they stay out of the live scene until
 * Instantiate copies them: the shared particle, the coin, the level prefabs, nine balls and one
 * mini ball. The coin and the levels enter Resources only when Resources has no coin yet.
 * Components are added before their fields are set, so on an active object any Awake or OnEnable
 * runs with those fields still empty, and Start sees them wired on the first Scene.Frame. Contact
 * delivers one physics contact to both sides by message, and Make creates one named object with a
 * single component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene as its scene file holds it, built by the host: camera, ads, music, the
/// LevelManager with its UI, sounds and ball prefabs, the launcher, and the level prefabs in
/// Resources. Art and sound are blank placeholders.
/// </summary>
public static class LevelScene {

	public static LevelManager Build() {
		// One empty asset serves as every dead, spawn and split particle prefab below.
		var deadParticle = Scene.Asset(new GameObject("DeadParticle"));
		// Resources stay across scene loads: they are handed over once.
		if (Resources.Load("GameContent/LOOT2") == null) {
			var coin = Scene.Asset(new GameObject("LOOT2"));
			// The Coin component sits on a child of LOOT2, so the Resources entry is the parent
			// and the Coin is one level down.
			Board(coin, "Coin", new Vector3(0, 0, 0), true).AddComponent<Coin>().deadParticlePrefab = deadParticle;
			Resources.Add("GameContent/LOOT2", coin);
			// Example: n 100 goes to Levels/Level100 and n 101 to Levels_Pack1/Level101.
			// Player.totalLevels sets how many are made.
			for (int n = 1; n <= Player.totalLevels; n++)
				Resources.Add((n <= 100 ? "Levels/Level" : "Levels_Pack1/Level") + n, Level(n, deadParticle));
		}

		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 10, 0);
		// A pitch of 90 about x turns forward from (0,0,1) to (0,-1,0) and screen up to world +z.
		// The camera at height 10 therefore looks straight down, with screen x and y mapping to
		// world x and z.
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<ShakeCamera>();
		// The game's first scene holds the ad object, kept for the whole run.
		if (NewAdMobInit.instance == null) new GameObject("AdMob").AddComponent<NewAdMobInit>();

		var music = new GameObject("GameMusic").AddComponent<GameMusic>();
		music.audioSource = music.gameObject.AddComponent<AudioSource>();
		music.songs = new[] { new AudioClip { name = "song0" }, new AudioClip { name = "song1" } };
		music.victory = new AudioClip { name = "victory" };
		music.lose = new AudioClip { name = "lose" };

		var lm = new GameObject("LevelManager").AddComponent<LevelManager>();
		lm.gameMusic = music;
		lm.startBallPos = new Vector3(0, 0, -0.8f);
		lm.tableRenderer = new GameObject("Table").AddComponent<MeshRenderer>();
		// There are fourteen skins and nine ball slots. ballImages and ball share the index i, and
		// every ball prefab is given the same mini ball prefab.
		lm.tableSkins = new Material[14];
		for (int i = 0; i < 14; i++) lm.tableSkins[i] = new Material { name = "Skin" + i };
		lm.ballImages = new Sprite[9];
		lm.ball = new GameObject[9];
		var mini = MiniBall(deadParticle);
		for (int i = 0; i < 9; i++) {
			lm.ballImages[i] = new Sprite { name = "Ball" + i };
			lm.ball[i] = Ball(i, deadParticle, mini);
		}
		// Created inactive, so Deck4 and Btn4, parented under it, stay inactive in the hierarchy
		// with their components unawakened until the slot is shown.
		lm.bonusBallSlot = Make<Image>("BonusBallSlot", false).gameObject;
		lm.deck1Image = Make<Image>("Deck1");
		lm.deck2Image = Make<Image>("Deck2");
		lm.deck3Image = Make<Image>("Deck3");
		lm.deck4Image = Make<Image>("Deck4", true, lm.bonusBallSlot);
		var btns = new Button[4];
		for (int i = 0; i < 4; i++) {
			// k takes a fresh copy on each pass. Otherwise the lambda would capture the single
			// loop variable, and every button would call InitiateBall(4).
			int k = i;
			btns[i] = Make<Button>("Btn" + (i + 1), true, i == 3 ? lm.bonusBallSlot : null);
			btns[i].onClick.AddListener(() => lm.InitiateBall(k));
		}
		lm.btn1 = btns[0]; lm.btn2 = btns[1]; lm.btn3 = btns[2]; lm.btn4 = btns[3];
		lm.destroyBallButton = Make<Button>("DestroyBall");
		lm.levelText = Make<Text>("LevelText");

		// Hidden first, so the objects Make parents under it (WorldLockText, NextLevel,
		// StarsCounter, Stars0 to Stars3) are created inactive in the hierarchy and wake only when
		// the panel is shown.
		lm.panelWin = new GameObject("PanelWin");
		lm.panelWin.SetActive(false);
		lm.worldLockText = Make<Text>("WorldLockText", true, lm.panelWin);
		var next = Make<Button>("NextLevel", true, lm.panelWin);
		next.onClick.AddListener(lm.NextLevel);
		lm.nextLevelButton = next.gameObject;
		// Also inactive on its own, so showing panelWin alone leaves it hidden. StarsCounterText
		// is the Text on this same object.
		lm.StarsCounter = Make<Text>("StarsCounter", false, lm.panelWin).gameObject;
		lm.StarsCounterText = lm.StarsCounter.GetComponent<Text>();
		lm.stars = new GameObject[4];
		lm.coinsICO = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			lm.stars[i] = Make<Image>("Stars" + i, false, lm.panelWin).gameObject;
			lm.coinsICO[i] = Make<Image>("CoinIco" + i, false).gameObject;
		}
		lm.panelLose = new GameObject("PanelLose");
		lm.panelLose.SetActive(false);
		lm.spawnBallParticle = deadParticle;
		lm.victoryParticle = new GameObject("VictoryParticle");
		lm.victoryParticle.SetActive(false);
		// Each sound gets its own active object, and no clip is assigned.
		lm.sfxSkull = Make<AudioSource>("sfxSkull");
		lm.sfxLoot = Make<AudioSource>("sfxLoot");
		lm.sfxInstantiateBall = Make<AudioSource>("sfxInstantiateBall");
		lm.sfxBallDead = Make<AudioSource>("sfxBallDead");
		lm.sfxDeadbox = Make<AudioSource>("sfxDeadbox");
		lm.sfxSpeedUp = Make<AudioSource>("sfxSpeedUp");
		lm.sfxSlowDown = Make<AudioSource>("sfxSlowDown");

		var launcher = new GameObject("Launcher") { tag = "Launcher" };
		launcher.transform.position = new Vector3(0, 0, -0.5f);
		launcher.AddComponent<MeshRenderer>();
		// The box spans x -1.8 to 1.8, y -0.1 to 0.1 and z -1.2 to 0.2 around (0,0,-0.5). A
		// downward ray from the camera over it hits its top at distance 9.9, unless a ball's 0.5
		// drag box is closer at 9.75.
		launcher.AddComponent<BoxCollider>().size = new Vector3(3.6f, 0.2f, 1.4f);
		var trajectory = new GameObject("Trajectory").AddComponent<Trajectory>();
		trajectory.line = trajectory.gameObject.AddComponent<LineRenderer>();
		var l = launcher.AddComponent<Launcher>();
		// The marker is a separate root object, not a child of the launcher, so moving one does
		// not move the other.
		l.launcher = Make<MeshRenderer>("LauncherMarker").transform;
		l.trajectory = trajectory;
		return lm;
	}

	/// <summary>
	/// A contact between a ball and another object, as the engine's physics would deliver it to
	/// both: OnTriggerEnter through a trigger, OnCollisionEnter against a solid.
	/// </summary>
	public static void Contact(GameObject ball, GameObject other) {
		// The other side's collider decides the kind of message, so a trigger ball that meets a
		// solid still gets OnCollisionEnter. other must have a Collider and ball a Rigidbody.
		// GetComponent returns the first collider, which on a ball built by Ball is the small
		// disabled one, not the drag box.
		Collider col = other.GetComponent<Collider>();
		Vector3 v = ball.GetComponent<Rigidbody>().velocity;
		if (col.isTrigger) {
			other.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
			ball.SendMessage("OnTriggerEnter", col);
		} else {
			// Each side's Collision names the other and carries the ball's velocity, with opposite
			// normals. Example: v of (0,0,2) gives other the normal (0,0,1) and the ball (0,0,-1);
			// a zero velocity gives zero normals.
			other.SendMessage("OnCollisionEnter", new Collision(ball, v, v.normalized));
			ball.SendMessage("OnCollisionEnter", new Collision(other, v, -v.normalized));
		}
	}

	/// <summary>
	/// The parent is set before activity and the component is added last. AddComponent therefore
	/// wakes it only when the object is active in the hierarchy; an object made inactive, or placed
	/// under a hidden parent, wakes when it is shown.
	/// </summary>
	public static T Make<T>(string name, bool active = true, GameObject parent = null) where T : Component, new() {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// pos is local to level. Level roots stay at the origin, so it is also the prefab's world
	/// position. Each piece gets a 0.3 cube collider, trigger or solid as asked.
	/// </summary>
	static GameObject Board(GameObject level, string name, Vector3 pos, bool trigger, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = level.transform;
		go.transform.localPosition = pos;
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(0.3f, 0.3f, 0.3f);
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Every level has the same layout along z: star at 0.3, coin at 0.7, skull at 2 and a 4-wide
	/// wall at 3. Star and coin are triggers; skull and wall are solid and tagged wall. Only level
	/// 1 adds a Tutorial, with step 1 shown and step 2 hidden.
	/// </summary>
	static GameObject Level(int n, GameObject deadParticle) {
		var level = Scene.Asset(new GameObject("Level" + n));
		Board(level, "Wall", new Vector3(0, 0, 3), false, "wall").GetComponent<BoxCollider>().size = new Vector3(4, 1, 0.2f);
		Board(level, "Star", new Vector3(0, 0, 0.3f), true).AddComponent<Loot>().deadParticlePrefab = deadParticle;
		Board(level, "Coin", new Vector3(0, 0, 0.7f), true).AddComponent<Coin>().deadParticlePrefab = deadParticle;
		Board(level, "Skull", new Vector3(0, 0, 2), false, "wall");
		if (n == 1) {
			var tutorial = new GameObject("Tutorial");
			tutorial.transform.parent = level.transform;
			var t = tutorial.AddComponent<Tutorial>();
			t.step1 = Make<Image>("Step1", true, tutorial).gameObject;
			t.step2 = Make<Image>("Step2", false, tutorial).gameObject;
		}
		return level;
	}

	/// <summary>
	/// The ball has two box colliders. The first, 0.2 wide and disabled, is the body handed to
	/// BallEvents. The second, 0.5 wide and enabled, is the one DragBall grabs, and the only one a
	/// ray cast can hit while the first stays off.
	/// </summary>
	static GameObject Ball(int id, GameObject deadParticle, GameObject mini) {
		var ball = Scene.Asset(new GameObject("Ball_" + id) { tag = "ball" });
		var rb = ball.AddComponent<Rigidbody>();
		// With drag 2, Scene.Frame keeps 1 - 2·dt of the velocity each frame, which is 96% at 0.02
		// s.
		rb.drag = 2;
		var coll = ball.AddComponent<BoxCollider>();
		coll.size = new Vector3(0.2f, 0.2f, 0.2f);
		coll.enabled = false;
		var drag = ball.AddComponent<BoxCollider>();
		drag.size = new Vector3(0.5f, 0.5f, 0.5f);
		var db = ball.AddComponent<DragBall>();
		db.dragColl = drag;
		db.mouseInput = true;
		var be = ball.AddComponent<BallEvents>();
		be.particlesDrag = Make<ParticleSystem>("DragParticles", true, ball).gameObject;
		be.deadParticlePrefab = deadParticle;
		be.sfxBallHit = ball.AddComponent<AudioSource>();
		be.ballColid = coll;
		be.ballRigibody = rb;
		be.dragBall = db;
		// Ball 1 rebounds three times; ball 5 splits into three mini balls.
		be.ballRebound = id == 1;
		be.ballLive = 3;
		be.defragmentable = id == 5;
		be.defPrefab = mini;
		be.ballsToInst = 3;
		return ball;
	}

	/// <summary>
	/// One shared prefab with a single enabled 0.1 collider and no DragBall, so it cannot be
	/// dragged. It is built once per Build and given to all nine balls.
	/// </summary>
	static GameObject MiniBall(GameObject deadParticle) {
		var ball = Scene.Asset(new GameObject("MiniBall") { tag = "ball" });
		var mb = ball.AddComponent<MiniBall>();
		mb.ballRigibody = ball.AddComponent<Rigidbody>();
		mb.ballRigibody.drag = 2;
		ball.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		mb.deadParticlePrefab = deadParticle;
		mb.sfxBallHit = ball.AddComponent<AudioSource>();
		return ball;
	}
}
