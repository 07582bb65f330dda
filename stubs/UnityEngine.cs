// Stand-in for the Unity engine: the members that the scripts call, plus what the host (the
// example, or a test) needs to feed them. Live objects stand in one list; the host sends
// Awake, Start, Update and the player's input as messages, and resumes routines once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static T FindObjectOfType<T>() where T : Object => Object.live.OfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object => Object.live.OfType<T>().ToArray();

		public static void DontDestroyOnLoad(Object target) => Object.kept.Add(Object.Root(target));

		public static void Destroy(Object obj)
		{
			Debug.Log("Destroyed " + obj.name);
			Object.live.RemoveAll(o => o == obj || Object.Root(o) == obj);
		}

		public static implicit operator bool(Object obj) => obj != null && Object.live.Contains(obj);

		internal static Object Root(Object obj) => obj is Component component ? component.gameObject : obj;

		public string name;

		internal static readonly List<Object> live = new List<Object>();

		internal static readonly List<Object> kept = new List<Object>();
	}

	public class GameObject : Object
	{
		public GameObject(string name)
		{
			this.name = name;
			Object.live.Add(this);
		}

		public static GameObject Find(string name) => Object.live.OfType<GameObject>().FirstOrDefault(g => g.name == name);

		/// <summary>Does not call Awake: the host sets serialized fields first, then sends it.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = this.name };
			this.components.Add(component);
			Object.live.Add(component);
			return component;
		}

		public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

		/// <summary>Calls the method, public or private, on each live component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in this.components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (component && method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value ?? Type.Missing });
				}
			}
		}

		private readonly List<Component> components = new List<Component>();
	}

	public class Component : Object
	{
		public T GetComponent<T>() => this.gameObject.GetComponent<T>();

		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
		public void print(object message) => Debug.Log(message);

		/// <summary>Runs the routine to its first yield; ResumeRoutines goes on with it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				MonoBehaviour.routines.Add(routine);
			}
		}

		/// <summary>The host calls this once a frame, after Update.</summary>
		public static void ResumeRoutines()
		{
			foreach (IEnumerator routine in MonoBehaviour.routines.ToArray())
			{
				if (!routine.MoveNext())
				{
					MonoBehaviour.routines.Remove(routine);
				}
			}
		}

		/// <summary>Routines that go on next frame; an unstarted one begins then.</summary>
		public static readonly List<IEnumerator> routines = new List<IEnumerator>();
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
	}

	public class SerializeField : Attribute
	{
	}

	/// <summary>The host builds the scene in Build; a reload destroys all that is not kept.</summary>
	public static class SceneManager
	{
		public static void ReloadScene()
		{
			Object.live.RemoveAll(o => !Object.kept.Contains(Object.Root(o)));
			Debug.Log("Scene reloaded");
			SceneManager.Build();
		}

		public static Action Build;
	}

	public static class Time
	{
		public static float deltaTime => Time.frameTime * Time.timeScale;

		public static float timeScale = 1f;

		/// <summary>Set by the host.</summary>
		public static float frameTime;
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key) => PlayerPrefs.values.TryGetValue(key, out object value) ? (int)value : 0;

		public static string GetString(string key) => PlayerPrefs.values.TryGetValue(key, out object value) ? (string)value : "";

		public static void SetInt(string key, int value) => PlayerPrefs.values[key] = value;

		public static void SetString(string key, string value) => PlayerPrefs.values[key] = value;

		public static void DeleteAll() => PlayerPrefs.values.Clear();

		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Mathf
	{
		public static float Sin(float f) => (float)Math.Sin(f);
	}

	public static class Random
	{
		/// <summary>Leaves out max.</summary>
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public struct Vector3
	{
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => "(" + this.x + ", " + this.y + ", " + this.z + ")";

		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public float x;

		public float y;

		public float z;
	}

	public enum KeyCode
	{
		R
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Input.held.Contains(key);

		/// <summary>The keys that the host says are held.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
	}
}
