// Stand-in for the Unity engine: only the members the game calls, and a player loop (Engine.Tick) in place of the engine's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add((GameObject)obj);
		}

		public static GameObject Instantiate(GameObject original)
		{
			// The copy gets no Awake call in this stub, unlike Unity, which runs Awake on the
			// active components of an instantiated object.
			GameObject copy = original.Copy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(routine);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		public int layer;
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>
		/// The Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
		/// null here, unlike Unity.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake runs at once even when the object or a parent is inactive, unlike Unity, which
			// waits until the object becomes active.
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		/// <summary>
		/// The options argument is ignored, so a missing method is skipped silently, unlike Unity,
		/// which logs an error under RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(behaviour, methodName);
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name) { layer = layer, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components)
			{
				Component clone = (Component)component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.Find(child => child.gameObject.name == part);
				if (found == null)
					return null;
			}
			return found;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}
	}

	public struct Quaternion
	{
		public float w;

		public static Quaternion identity
		{
			get { return new Quaternion { w = 1 }; }
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, layerName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			if (typeof(T) == typeof(TextAsset))
				return new TextAsset { text = File.ReadAllText(file) } as T;
			return new GameObject(Path.GetFileName(path)) as T;
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		private static List<Tuple<float, IEnumerator>> routines = new List<Tuple<float, IEnumerator>>();

		/// <summary>
		/// Only Update is called here; Start, OnEnable and OnDisable never run, unlike Unity's
		/// player loop.
		/// </summary>
		public static void Tick(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
						if (behaviour.enabled)
							Call(behaviour, "Update");
			List<Tuple<float, IEnumerator>> due = routines.FindAll(routine => routine.Item1 <= Time.time);
			routines.RemoveAll(due.Contains);
			foreach (Tuple<float, IEnumerator> routine in due)
				Run(routine.Item2);
			foreach (GameObject go in destroyed)
			{
				go.transform.parent = null;
				Remove(go);
			}
			destroyed.Clear();
		}

		private static void Remove(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Remove(child.gameObject);
		}

		internal static void Run(IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(Tuple.Create(Time.time + (wait == null ? 0 : wait.seconds), routine));
		}

		internal static void Call(object target, string methodName)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
