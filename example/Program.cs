using System;
using System.Collections.Generic;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Plays level 1 as a player would, then takes the next level, doing the host's part: the
/// engine's frames, the pointer, the contacts that its physics would deliver and the scene loads.
/// </summary>
public static class Program {

	static LevelManager lm;
	static Camera cam;

	public static void Main() {
		Random.InitState(1);
		PlayerPrefs.SetInt("sound", 1);
		PlayerPrefs.SetInt("music", 1);
		Player.levelSelected = 1;
		lm = LevelScene.Build();
		cam = Camera.main;
		Scene.Frame(0.02f);
		Console.WriteLine("Level " + lm.levelText.text + " on the table, balls in the deck: " + lm.balls);

		Throw(0.05f);
		Throw(0.1f);
		Scene.Run(2);
		Console.WriteLine("Win panel: " + lm.panelWin.activeSelf + ", stars shown: " + Array.FindIndex(lm.stars, s => s.activeSelf)
			+ ", saved stars: " + Player.GetStars(1) + ", saved coins: " + Player.bonusfeature1 + ", levels passed: " + Player.lvlsPassed);

		var banner = Banner();
		lm.nextLevelButton.GetComponent<Button>().onClick.Invoke();
		Console.WriteLine("Next level: scene " + Application.requested + " asked for again");
		Scene.Load();
		lm = LevelScene.Build();
		Scene.Frame(0.02f);
		Console.WriteLine("Level " + lm.levelText.text + " on the table; the banner made on level 1 shown again: "
			+ (Banner() == banner && banner.shown) + "; interstitials shown in all: " + InterstitialAd.shows);
	}

	/// <summary>The banner that the ad object holds.</summary>
	static BannerView Banner()
		=> (BannerView)typeof(NewAdMobInit).GetField("banner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NewAdMobInit.instance);

	/// <summary>Deck button 1, a tap on the launcher, then a drag of the ball forward by step a frame.</summary>
	static void Throw(float step) {
		lm.btn1.onClick.Invoke();
		Pointer(new Vector3(0.4f, 0, -0.8f));
		lm.OnPointerUp();
		var ball = UnityEngine.Object.FindObjectOfType<DragBall>();
		Console.WriteLine("Deck button 1, tap on the launcher: " + ball.name + " at " + ball.transform.position);
		Scene.Frame(0.02f);

		ball.gameObject.SendMessage("OnMouseDown");
		for (int i = 0; i < 5; i++) {
			Pointer(ball.transform.position + new Vector3(0, 0, step));
			Scene.Frame(0.02f);
		}
		ball.gameObject.SendMessage("OnMouseUp");
		var rb = ball.GetComponent<Rigidbody>();
		Console.WriteLine("Drag and release: launched at speed " + rb.velocity.magnitude.ToString("F1"));

		var parts = new List<GameObject>();
		foreach (string name in new[] { "Star", "Coin", "Skull", "Wall" })
			parts.Add(GameObject.Find(name));
		while (ball) {
			Scene.Frame(0.02f);
			foreach (GameObject part in parts) {
				// The engine reports a contact once, when the ball reaches the part.
				if (ball && part && Math.Abs(part.transform.position.z - ball.transform.position.z) < 0.1f && !touched.Contains(part)) {
					touched.Add(part);
					Console.WriteLine("  contact: " + part.name);
					LevelScene.Contact(ball.gameObject, part);
					if (part.name == "Skull") lm.SkullHit();
				}
			}
		}
		Console.WriteLine("The ball stopped and died; balls left: " + lm.balls + ", skull hit: " + lm.skullHited);
	}

	static List<GameObject> touched = new List<GameObject>();

	static void Pointer(Vector3 world) {
		Input.mousePosition = cam.WorldToScreenPoint(world);
	}
}
