// The start: builds the prefabs and SampleScene, then plays it from input lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Prefabs are built at class initialization and never added to Engine.scene, so they run no
	/// Start or Update; only their Instantiate clones do. Each one's tag equals its name.
	/// </summary>
	static readonly GameObject invader = Prefab<InvaderScript>("Invader");
	static readonly GameObject cannonBall = Prefab<CBScript>("CannonBall");

	public static void Main()
	{
		Load();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var v = new float[4];
			// All stops at the first failed parse, and every field must parse, so "50 1 x 0" is
			// rejected and the next line is read.
			if (f.Length != 4 || !f.Select((s, i) => float.TryParse(s, out v[i])).All(ok => ok))
			{
				Console.WriteLine("expected: frames Horizontal Fire1 Cancel, e.g. 50 1 0 0");
				continue;
			}
			// The frame count is truncated, so 2.9 plays 2 frames.
			Play((int)v[0], v[1], v[2], v[3]);
			Console.WriteLine(string.Join(" | ", Engine.scene.Select(Show).Where(s => s != null)));
		}
	}

	public static void Load()
	{
		// LoadScene only queues the name; SampleScene runs at the start of the next Engine.Frame.
		SceneManager.scenes["SampleScene"] = SampleScene;
		SceneManager.LoadScene("SampleScene");
	}

	public static void Play(int frames, float horizontal, float fire, float cancel)
	{
		Input.axes["Horizontal"] = horizontal;
		Input.axes["Fire1"] = fire;
		Input.axes["Cancel"] = cancel;
		for (var i = 0; i < frames; i++) Engine.Frame(0.02f);
	}

	static void SampleScene()
	{
		var view = Add<Camera>("Main Camera");
		view.orthographicSize = 5;
		// Size 5 at 16/9 gives a half-width of 5 × 16/9 = 80/9, the edge the tests expect.
		view.aspect = 16f / 9;
		var general = view.gameObject.AddComponent<GeneralScript>();
		general.invaderGO = invader;
		general.scoreText = Add<Text>("Score");
		general.gameOverPtr = Add<SpriteRenderer>("GAME OVER").gameObject;
		general.youWinPtr = Add<SpriteRenderer>("YOU WIN").gameObject;
		Add<CubeScript>("Cube").cannonBall = cannonBall.transform;
	}

	static T Add<T>(string name) where T : Component, new()
	{
		var g = new GameObject(name);
		Engine.scene.Add(g);
		return g.AddComponent<T>();
	}

	static GameObject Prefab<T>(string name) where T : MonoBehaviour, new()
	{
		var g = new GameObject(name) { tag = name };
		g.AddComponent<T>();
		g.AddComponent<Collider>();
		return g;
	}

	static string Show(GameObject g)
	{
		// Text shows its text, a sprite its name only while enabled, the camera nothing, and
		// anything else its name and position, such as "Cube (0.00, -5.00)".
		if (g.GetComponent<Text>() is { } t) return t.text;
		if (g.GetComponent<SpriteRenderer>() is { } s) return s.enabled ? g.name : null;
		var p = g.transform.position;
		return g.GetComponent<Camera>() == null ? $"{g.name} ({p.x:0.00}, {p.y:0.00})" : null;
	}
}
