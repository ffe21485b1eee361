// A plain stand-in for the Unity engine, which can't be had here: the members that src/ and
// example/ call, and a frame loop that does the engine's part. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	}

	// Degrees about z, the only turn the scripts make.
	public struct Quaternion { public float angle; }

	public enum Space { Self, World }

	public static class Time { public static float deltaTime; }

	public static class Input
	{
		public static Dictionary<string, float> axes = new();
		/// <summary>
		/// An axis never set reads 0 here, and values come back unsmoothed; Unity throws for an
		/// axis missing from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Random
	{
		static readonly System.Random random = new();
		/// <summary>
		/// The max is never returned here, unlike Unity, whose float Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public class Object
	{
		public static void Destroy(GameObject obj) => Engine.dead.Add(obj);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = (GameObject)original.MemberwiseClone();
			clone.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			clone.components.ForEach(c => c.gameObject = clone);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.scene.Add(clone);
			return clone;
		}

		public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation) =>
			Instantiate(original.gameObject, position, rotation).transform;
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		internal List<Component> components = new();
		public GameObject(string name) { this.name = name; AddComponent<Transform>(); }
		public Transform transform => GetComponent<Transform>();
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new(1, 1, 1);
		public Quaternion rotation;

		public void Translate(float x, float y, float z, Space space = Space.Self)
		{
			var (sin, cos) = MathF.SinCos(space == Space.Self ? rotation.angle * MathF.PI / 180 : 0);
			position = new(position.x + x * cos - y * sin, position.y + x * sin + y * cos, position.z + z);
		}

		public void Rotate(float x, float y, float z) => rotation.angle += z;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print(object message) => Console.Error.WriteLine(message);
	}

	public class Collider : Component { }

	public class SpriteRenderer : Component { public bool enabled = true; }

	public class Camera : Component
	{
		public float orthographicSize, aspect;
		/// <summary>
		/// Found by the name "Main Camera"; Unity returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => GameObject.Find("Main Camera").GetComponent<Camera>();
	}

	public static class Engine
	{
		public static List<GameObject> scene = new();
		internal static HashSet<GameObject> dead = new();
		static HashSet<(Collider, Collider)> touching = new();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			if (SceneManager.next != null)
			{
				scene.Clear();
				SceneManager.scenes[SceneManager.next]();
				SceneManager.next = null;
			}
			var behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours.Where(x => !x.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in behaviours) Call(b, "Update");
			var was = touching;
			touching = new();
			var colliders = scene.SelectMany(g => g.components.OfType<Collider>()).ToList();
			// Any overlapping pair fires OnTriggerEnter, with no isTrigger or Rigidbody check,
			// both of which Unity requires.
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a != b && Overlap(a.transform, b.transform) && touching.Add((a, b)) && !was.Contains((a, b))
						&& !dead.Contains(a.gameObject) && !dead.Contains(b.gameObject))
						foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) Call(m, "OnTriggerEnter", b);
			scene.RemoveAll(dead.Contains);
			dead.Clear();
		}

		static bool Overlap(Transform a, Transform b) =>
			Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
			&& Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y;

		static void Call(MonoBehaviour b, string method, params object[] args) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
	}

	namespace UI
	{
		public class Text : Component { public string text; }
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			public static Dictionary<string, Action> scenes = new();
			internal static string next;
			public static void LoadScene(string sceneName) => next = sceneName;
		}
	}
}
