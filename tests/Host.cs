using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with nothing saved, as a fresh install would.</summary>
public abstract class Host {
	protected Host() {
		Scene.Reset();
		InterstitialAd.shows = 0;
		foreach (var f in typeof(Player).GetFields())
			if (f.Name != "totalLevels") f.SetValue(null, 0);
	}

	protected static LevelManager Level(int n, int sound = 0) {
		PlayerPrefs.SetInt("sound", sound);
		Player.levelSelected = n;
		var lm = LevelScene.Build();
		Scene.Frame(0.02f);
		return lm;
	}

	/// <summary>Deck button k, a tap on the launcher at p and a frame: the ball that appears.</summary>
	protected static GameObject Spawn(LevelManager lm, int k = 0, float x = 0, float z = -0.8f) {
		new[] { lm.btn1, lm.btn2, lm.btn3, lm.btn4 }[k].onClick.Invoke();
		Point(new Vector3(x, 0, z));
		lm.OnPointerUp();
		var ball = DragBall.activeBall.gameObject;
		Scene.Frame(0.02f);
		return ball;
	}

	protected static void Point(Vector3 world) { Input.mousePosition = Camera.main.WorldToScreenPoint(world); }

	protected static T Make<T>(string name = "part", GameObject parent = null) where T : Component, new()
		=> LevelScene.Make<T>(name, true, parent);

	/// <summary>A solid or trigger box, as a level prefab holds its parts.</summary>
	protected static GameObject Box(string name, bool trigger = false, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	protected static T Field<T>(object o, string name)
		=> (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
}
