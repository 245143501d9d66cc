/*
 * Checks the board pieces one at a time. Each test builds a level or a bare object through the
 * Host helpers and wires the component's fields by hand. It then drives time with Scene.Frame and
 * Scene.Run and touches objects with LevelScene.Contact. Which ball touches decides what boxes and
 * burning ground do, so the Ball helper sets the ball's id first. Assert.True and Assert.False on
 * a Unity object check whether it still exists, since a destroyed object converts to false.
 */
using UnityEngine;
using Xunit;

public class BoardTests : Host {
	/// <summary>
	/// Picks the ball's kind by writing id into the first deck slot, then spawns it. A later call
	/// overwrites the slot, so each ball must be spawned right after its id is set.
	/// </summary>
	static GameObject Ball(LevelManager lm, int id) {
		Player.deckSlot1 = id;
		return Spawn(lm);
	}

	[Fact]
	public void DeadBoxFlashesForAnyBallAndBreaksForBallThree() {
		var lm = Level(2);
		var box = Box("DeadBox", false, "DeadBox").AddComponent<DeadBox>();
		box.deadParticles = new GameObject("particles");
		box.deadParticles.SetActive(false);
		Scene.Frame(0.02f);
		// Ball 0 only flashes the particles. They switch off again within 1.1 s and the box stays.
		LevelScene.Contact(Ball(lm, 0), box.gameObject);
		Assert.True(box.deadParticles.activeSelf);
		Scene.Run(1.1f);
		Assert.False(box.deadParticles.activeSelf);
		Assert.True(box);
		// Ball 3 breaks the box. The frame after lets Unity's deferred destroy take effect before
		// the check.
		LevelScene.Contact(Ball(lm, 3), box.gameObject);
		Scene.Frame(0.02f);
		Assert.False(box);
	}

	[Fact]
	public void NormalBoxBreaksOnlyForBallTwo() {
		var lm = Level(2);
		var box = Box("NormalBox", false, "NormalBox").AddComponent<DestroyNormalBox>();
		box.deadParticlePrefab = Scene.Asset(new GameObject("BoxParticle"));
		Scene.Frame(0.02f);
		// Ball 0 leaves the normal box standing. Ball 2 breaks it, and the particle prefab is
		// cloned, found by Unity's "(Clone)" name suffix.
		LevelScene.Contact(Ball(lm, 0), box.gameObject);
		Scene.Frame(0.02f);
		Assert.True(box);
		LevelScene.Contact(Ball(lm, 2), box.gameObject);
		Scene.Frame(0.02f);
		Assert.False(box);
		Assert.True(GameObject.Find("BoxParticle(Clone)"));
	}

	[Fact]
	public void BurningGroundFollowsItsCurveAndBallThreePutsItOut() {
		var lm = Level(2);
		var ground = Box("Burning").AddComponent<BurningGround>();
		ground.deadParticles = new GameObject("dead");
		ground.flameParticles1 = Make<ParticleSystem>("flame1").gameObject;
		ground.flameParticles2 = Make<ParticleSystem>("flame2").gameObject;
		// The curve is straight from (0,0) to (1,1). At 0.38 s the collider is still off and flame
		// emission is 4; by 0.58 s the collider is back on.
		ground.BurningCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		Scene.Run(0.38f);
		var coll = ground.GetComponent<BoxCollider>();
		Assert.False(coll.enabled);
		Assert.Equal(4, ground.flameParticles1.GetComponent<ParticleSystem>().emissionRate, 3);
		Scene.Run(0.2f);
		Assert.True(coll.enabled);
		// Only once the collider is on does ball 3 put the fire out and remove the ground.
		LevelScene.Contact(Ball(lm, 3), ground.gameObject);
		Scene.Frame(0.02f);
		Assert.False(ground);
	}

	[Fact]
	public void DeadHoleDrawsTheBallInShrinksItAndGivesItsSizeBack() {
		var lm = Level(2);
		var hole = Box("Hole", true).AddComponent<DeadHole>();
		hole.transform.position = new Vector3(1, 0, 1);
		hole.FallParticle = Scene.Asset(new GameObject("Fall"));
		var ball = Ball(lm, 0);
		ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		// Contact stops the ball at once. Over about 1.2 s it shrinks to zero while moving to the
		// hole's x of 1, and by 1.8 s its scale is back to 1.
		LevelScene.Contact(ball, hole.gameObject);
		Assert.Equal(0, ball.GetComponent<Rigidbody>().velocity.magnitude);
		Scene.Run(0.5f);
		Assert.True(ball.transform.localScale.x < 0.7f && ball.transform.position.x > 0.3f);
		Scene.Run(0.7f);
		Assert.Equal(0, ball.transform.localScale.x);
		Assert.Equal(1, ball.transform.position.x, 3);
		Scene.Run(0.6f);
		Assert.Equal(1, ball.transform.localScale.x);
	}

	[Fact]
	public void DirectionGiverSendsTheBallAlongThePad() {
		var lm = Level(2);
		var pad = Box("Pad", true);
		// Turning the pad 90° about y points its forward along +x. A ball moving at 3 along z
		// therefore leaves at 3 × speedMultiply 2 = 6 along x and nothing along z.
		pad.transform.rotation = Quaternion.Euler(0, 90, 0);
		pad.AddComponent<AudioSource>();
		var giver = pad.AddComponent<DirectionGiver>();
		giver.dirParticle = Make<ParticleSystem>("dir").gameObject;
		giver.speedMultiply = 2;
		Scene.Frame(0.02f);
		var ball = Ball(lm, 0);
		ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
		LevelScene.Contact(ball, pad);
		var v = ball.GetComponent<Rigidbody>().velocity;
		Assert.Equal(6, v.x, 3);
		Assert.Equal(0, v.z, 3);
		Assert.True(giver.audioSource.isPlaying);
	}

	[Fact]
	public void MoveEntityFollowsItsCurvesOnTheAxesSwitchedOn() {
		var mover = Make<MoveEntity>();
		mover.transform.position = new Vector3(1, 0, 1);
		mover.MoveX = true;
		// One curve serves all three axes, rising from 0 at t=0 to 2 at t=2. Only MoveX is on, so
		// after 1 s x is the start 1 plus the curve's 1, and z stays at 1.
		mover.movementCurveX = mover.movementCurveZ = mover.movementCurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 2));
		Scene.Run(1);
		Assert.Equal(2, mover.transform.position.x, 3);
		Assert.Equal(1, mover.transform.position.z, 3);
	}

	[Fact]
	public void DestroyOnTouchGoesWhenABallTouchesIt() {
		var lm = Level(2);
		var part = Box("Touchy");
		part.AddComponent<DestroyOnTouch>();
		// A wall sends OnCollisionEnter without a ball, and the part survives. Only a ball's
		// contact removes it.
		part.SendMessage("OnCollisionEnter", new Collision(Box("Wall", false, "wall"), Vector3.zero, Vector3.zero));
		Scene.Run(0.1f);
		Assert.True(part);
		LevelScene.Contact(Ball(lm, 0), part);
		Scene.Run(0.1f);
		Assert.False(part);
	}

	[Fact]
	public void GyroPushesTheBodyAlongTheTilt() {
		var body = Make<Rigidbody>();
		body.gameObject.AddComponent<Gyro>().speed = 10;
		// The tilt's x drives velocity x and its y drives velocity z, each times speed: 1 × 10 =
		// 10 and 0.5 × 10 = 5.
		Input.acceleration = new Vector3(1, 0.5f, 0);
		Scene.Run(1);
		Assert.Equal(10, body.velocity.x, 3);
		Assert.Equal(5, body.velocity.z, 3);
	}

	[Theory]
	[InlineData(1, "skin1")] [InlineData(9, "skin2")] [InlineData(-1, "skin0")]
	public void BoardWearsTheChosenSkinClamped(int chosen, string worn) {
		var board = Make<ChangeBoardMaterial>();
		board.skins = new[] { new Material { name = "skin0" }, new Material { name = "skin1" }, new Material { name = "skin2" } };
		board.skinNumber = chosen;
		board.rendBorder = Make<MeshRenderer>();
		board.rendBg = Make<MeshRenderer>();
		Scene.Frame(0.02f);
		Assert.Equal(worn, board.rendBorder.sharedMaterial.name);
		Assert.Equal(worn, board.rendBg.sharedMaterial.name);
	}

	[Fact]
	public void ClampAbsoluteHeightSetsXOrZFromTheRelatedTransform() {
		var related = new GameObject("related").transform;
		related.localPosition = new Vector3(2, 0, -2);
		var x = Make<ClampAbsoluteHeightX>();
		var z = Make<ClampAbsoluteHeightZ>();
		// The related transform at (2, 0, -2) yields 0.035 on x for one component and -0.035 on z
		// for the other.
		x.relativeTransform = z.relativeTransform = related;
		Scene.Frame(0.02f);
		Assert.Equal(0.035f, x.transform.localPosition.x, 4);
		Assert.Equal(-0.035f, z.transform.localPosition.z, 4);
	}

	[Fact]
	public void FixRotationFollowsItsFormerParentAndGoesWithIt() {
		var parent = new GameObject("parent");
		// The child is unparented as soon as it is made. It still copies its former parent's
		// position each frame and is removed once that parent is destroyed.
		var child = Make<FixRotation>("child", parent);
		Assert.Null(child.transform.parent);
		parent.transform.position = new Vector3(2, 0, 1);
		Scene.Frame(0.02f);
		Assert.Equal(2, child.transform.position.x);
		Object.Destroy(parent);
		Scene.Run(0.1f);
		Assert.False(child);
	}
}
