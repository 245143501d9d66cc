/*
 * Checks the tip and pop-up components. Each test builds a tip by hand, lets it appear after its
 * delay and taps through the Tap helper. It then reads the animations, the Animator triggers sent
 * to an Extras receiver, and the DragBall's enabled flag, which a showing tip turns off. xUnit
 * creates a new instance of the class for each test, so each test gets its own ball from the
 * constructor.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TipTests : Host {
	/// <summary>
	/// When set, taps are projected through this camera instead of Camera.main.
	/// </summary>
	Camera tipsCam;
	DragBall ball;

	public TipTests() { ball = Make<DragBall>("Ball"); }
	Animator receiver;

	/// <summary>An Extras object receives the tips' button actions: its Show sets off its animation.</summary>
	GameObject Receiver() {
		var extras = Make<Extras>("extras");
		extras.ExtrasObj = extras.gameObject;
		receiver = extras.gameObject.AddComponent<Animator>();
		return extras.gameObject;
	}

	void Tap(float x, float y) {
		// Turns a world point into screen coordinates through the tips camera, or the main one
		// when none was made. It then presses and runs one frame so the press is seen.
		Input.mousePosition = (tipsCam ? tipsCam : Camera.main).WorldToScreenPoint(new Vector3(x, y, 0));
		Input.mouseDown = true;
		Scene.Frame(0.02f);
	}

	/// <summary>
	/// A 2D collider placed at x, for tips to hit-test taps against.
	/// </summary>
	static BoxCollider2D Button(string name, GameObject parent, float x) {
		var b = Make<BoxCollider2D>(name, parent);
		b.transform.position = new Vector3(x, 0, 0);
		return b;
	}

	void TipsCamera() {
		tipsCam = Make<Camera>("TipsCamera");
		// Placed 10 back on z, so world points at z 0 lie in front of it.
		tipsCam.transform.position = new Vector3(0, 0, -10);
	}

	[Fact]
	public void TipShowsAfterItsDelayAndATapHidesItSendsTheActionAndGivesDraggingBack() {
		TipsCamera();
		var tip = Make<Tip>();
		tip.gameObject.AddComponent<Animation>();
		tip.TipObject = Make<Animation>("tipObj").gameObject;
		tip.Fade = Make<Animation>("fade").gameObject;
		tip.UpTextMesh = Make<TextMesh>();
		tip.ButtonTextMesh = Make<TextMesh>();
		tip.CapitionText = "Fling it";
		tip.StartDelay = 1;
		tip.ScriptObject = Receiver();
		tip.ButtonAction = "Show";
		// A tap before the tip shows sends nothing; the single trigger checked at the end proves
		// it.
		Tap(0, 0);
		Scene.Run(1.1f);
		// By 1.1 s the caption is set, the fade is up and dragging is off, but the tip body
		// appears only by 1.4 s.
		Assert.Equal("Fling it", tip.UpTextMesh.text);
		Assert.True(tip.Fade.activeSelf && !ball.enabled && !tip.TipObject.activeSelf);
		Scene.Run(0.3f);
		Assert.True(tip.TipObject.activeSelf);
		// A tap plays Tip1Hide and sends ButtonAction "Show" to the receiver. 0.6 s later the tip
		// is hidden and dragging is back, and the fade goes 0.5 s after that.
		Tap(0, 0);
		Assert.Equal("Tip1Hide", tip.TipObject.GetComponent<Animation>().played[0]);
		Assert.Equal("Show", receiver.triggers[0]);
		Scene.Run(0.6f);
		Assert.True(!tip.TipObject.activeSelf && ball.enabled);
		Scene.Run(0.5f);
		Assert.False(tip.Fade.activeSelf);
		// Once the tip is closed, a further tap sends nothing more.
		Tap(0, 0);
		Assert.Single(receiver.triggers);
	}

	[Fact]
	public void TipYesNoSendsTheTappedButtonsActionAndCloses() {
		TipsCamera();
		var tip = Make<TipYESNo>();
		tip.TipObject = Make<Animation>("tipObj").gameObject;
		tip.Fade = Make<Animation>("fade").gameObject;
		tip.UpTextMesh = Make<TextMesh>(); tip.InfoTextMesh = Make<TextMesh>();
		tip.Button1TextMesh = Make<TextMesh>(); tip.Button2TextMesh = Make<TextMesh>();
		// Yes sits at x -1 and no at x 1. A tap at (0, 3) misses both and sends nothing, while one
		// at (1, 0) hits no and sends its action.
		tip.Button1 = Button("yes", null, -1);
		tip.Button2 = Button("no", null, 1);
		tip.Button2Text = "No";
		tip.StartDelay = 1;
		tip.ScriptObject = Receiver();
		tip.ButtonOneAction = "Nothing";
		tip.ButtonTwoAction = "Show";
		Scene.Run(1.3f);
		Assert.True(tip.TipObject.activeSelf && !ball.enabled);
		Assert.Equal("No", tip.Button2TextMesh.text);
		Tap(0, 3);
		Assert.Empty(receiver.triggers);
		Tap(1, 0);
		Assert.Equal("Show", receiver.triggers[0]);
		Scene.Run(0.6f);
		Assert.True(!tip.TipObject.activeSelf && ball.enabled);
	}

	[Fact]
	public void TipPopUpSitsByItsTriangleShowsForItsTimeAndAnswersTaps() {
		TipsCamera();
		var tip = Make<TipPopUp>();
		tip.gameObject.AddComponent<Animation>();
		tip.PopUpObj = new GameObject("popup");
		tip.Button = Button("button", tip.PopUpObj, 2).gameObject;
		tip.Triangle = new GameObject("triangle").transform;
		tip.Triangle.position = new Vector3(1, -4, 0);
		tip.StartDelay = 1;
		tip.ShowTime = 2;
		tip.ScriptObject = Receiver();
		tip.ButtonAction = "Show";
		Scene.Frame(0.02f);
		// The tip sits 0.5 below the triangle at y -4 and takes the pop-up under itself.
		Assert.Equal(-4.5f, tip.transform.position.y);
		Assert.Same(tip.transform, tip.PopUpObj.transform.parent);
		Scene.Run(1.1f);
		Assert.True(tip.PopUpObj.activeSelf);
		// After the 1 s delay the pop-up shows with one animation played. A tap on the button at x
		// 2 sends its action.
		Assert.Single(tip.GetComponent<Animation>().played);
		Tap(2, 0);
		Assert.Equal("Show", receiver.triggers[0]);
		// After ShowTime 2 the pop-up hides. Shown again by hand, it also hides on a tap far from
		// the button at (-3, 3).
		Scene.Run(2);
		Assert.False(tip.PopUpObj.activeSelf);
		tip.PopUpObj.SetActive(true);
		Tap(-3, 3);
		Assert.False(tip.PopUpObj.activeSelf);
	}

	[Fact]
	public void TipNewShowsOnceAfterItsDelayAndCloseGivesDraggingBack() {
		// Each call makes a new tip with the same id and lets its 1 s delay pass.
		TipNew New() {
			var tip = Make<TipNew>();
			tip.gameObject.AddComponent<Animator>();
			tip.TipObject = new GameObject("tipObj");
			tip.StartDelay = 1;
			tip.showOnce = true;
			tip.TipID = 7;
			Scene.Run(1.1f);
			return tip;
		}
		var first = New();
		Assert.True(first.TipObject.activeSelf && first.TipAnim.enabled && !ball.enabled);
		// The first tip shows, blocks dragging and records HasBeenShowed7, so a second tip with id
		// 7 never enables its animator.
		Assert.Equal(1, PlayerPrefs.GetInt("HasBeenShowed7"));
		// Close fires the Close trigger and gives dragging back within 0.6 s.
		first.Close();
		Assert.Equal("Close", first.TipAnim.triggers[0]);
		Scene.Run(0.6f);
		Assert.True(ball.enabled);
		Assert.False(New().TipAnim.enabled);
	}

	[Fact]
	public void NewTipPopUpSitsByItsTriangleAndClosesAfterItsTimeOrOnATapOutside() {
		var cam = Make<Camera>("Main Camera");
		// Tagged so that Camera.main finds it.
		cam.tag = "MainCamera";
		NewTipPopUp New(float triangleY) {
			var tip = Make<NewTipPopUp>();
			tip.gameObject.AddComponent<Animator>();
			tip.PopUpRoot = new GameObject("root");
			tip.PopUpObj = new GameObject("popup");
			tip.Triangle = new GameObject("triangle").transform;
			tip.Triangle.position = new Vector3(0, triangleY, 0);
			tip.butt = Make<Button>();
			tip.StartDelay = 1;
			tip.ShowTime = 2;
			Scene.Frame(0.02f);
			return tip;
		}
		var timed = New(60);
		// The root is placed 33 from the triangle: above it for triangle y 60 (root at 93) and
		// below it for y 0 (root at -33).
		Assert.Equal(93, timed.PopUpRoot.transform.position.y);
		Assert.Same(timed.PopUpRoot.transform, timed.PopUpObj.transform.parent);
		Scene.Run(1.1f);
		Assert.True(timed.PopUpAnim.enabled);
		// With ShowTime 2, the pop-up closes itself with the Close trigger.
		Scene.Run(2);
		Assert.Equal("Close", timed.PopUpAnim.triggers[0]);
		var tapped = New(0);
		Assert.Equal(-33, tapped.PopUpRoot.transform.position.y);
		// A tap well away from the pop-up closes the second one early.
		Tap(5, 5);
		Assert.Equal("Close", tapped.PopUpAnim.triggers[0]);
	}

	[Fact]
	public void PopUpGeneratorsLayOutFromTheValuesGiven() {
		var gen = Make<PopUpGeneratorScript>();
		gen.Triangle = new GameObject("triangle").transform;
		gen.BackgroundScale = new GameObject("bg").transform;
		gen.Background = Make<SpriteRenderer>("bgSprite", gen.BackgroundScale.gameObject);
		gen.Background.sprite = new Sprite { size = new Vector2(2, 1) };
		gen.RightFrame = new GameObject("right").transform;
		gen.LeftFrame = new GameObject("left").transform;
		gen.MeshWithText = Make<TextMesh>();
		gen.Button = new GameObject("button");
		// With a 2 by 1 background sprite, these calls put the triangle at (0.3, -0.146), which
		// the string check shows rounded to one decimal. The frames land at ±1.55 for an x scale
		// of 1.5.
		gen.MoveTriangle(0.3f);
		gen.UpdateTrianglePosition(0);
		gen.UpdateText("Hi", 0.2f);
		gen.XScale(1.5f);
		// A hidden button is still moved to the x given.
		gen.ShowButton(false, 0.7f);
		Assert.Equal("(0.3, -0.1)", ((Vector2)gen.Triangle.localPosition).ToString());
		Assert.Equal(-0.146f, gen.Triangle.localPosition.y);
		Assert.Equal("Hi", gen.MeshWithText.text);
		Assert.Equal(1.55f, gen.RightFrame.localPosition.x, 4);
		Assert.Equal(-1.55f, gen.LeftFrame.localPosition.x, 4);
		Assert.False(gen.Button.activeSelf);
		Assert.Equal(0.7f, gen.Button.transform.position.x);

		var ui = Make<NewPopUpGeneratorScript>();
		ui.Triangle = new GameObject("triangle").transform;
		ui.BackgroundScale = new GameObject("bg").transform;
		ui.TextToShow = Make<Text>();
		ui.ButtonA = new GameObject("button");
		// The UI version puts the triangle at y 18.8 for position 1, scales the background by the
		// x given and places the text at the x given.
		ui.UpdateTrianglePosition(1);
		ui.XScale(2);
		ui.UpdateText("Yo", 4);
		ui.ShowButton(true, 9);
		Assert.Equal(18.8f, ui.Triangle.localPosition.y);
		Assert.Equal(2, ui.BackgroundScale.localScale.x);
		Assert.Equal(4, ui.TextToShow.transform.localPosition.x);
		Assert.True(ui.ButtonA.activeSelf);
		Assert.Equal(9, ui.ButtonA.transform.position.x);
	}

	[Fact]
	public void TestsCloseLogsTheClick() {
		// Captures Console output around Close and restores it before checking the logged line.
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		Make<Test>().Close();
		Console.SetOut(console);
		Assert.Equal("Button Click", log.ToString().Trim());
	}
}
