// A stand-in for the Unity engine, not the engine: only the members that the scripts in src/ and
// example/ call, with no drawing, physics or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The engine's side: the scene's live objects, the running routines and the sounds played.
	/// </summary>
	public static class Scene {
		public static List<GameObject> s_objects = new List<GameObject>();
		public static List<IEnumerator> s_routines = new List<IEnumerator>();
		public static int s_sounds;

		public static void Load()
		{
			s_objects.Clear();
			s_routines.Clear();
			s_sounds = 0;
		}

		/// <summary>
		/// Steps every running routine once; true while any is still running.
		/// </summary>
		public static bool FixedUpdate()
		{
			foreach (IEnumerator routine in s_routines.ToArray())
			{
				if (!routine.MoveNext())
					s_routines.Remove(routine);
			}
			return s_routines.Count > 0;
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Copies the object into the scene, each component copied too, so every copy has its own
		/// material.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.transform.position = original.transform.position;
			foreach (Component component in original.m_components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.m_components.Add(clone);
			}
			Scene.s_objects.Add(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Scene.s_objects.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		internal List<Component> m_components = new List<Component>();
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in m_components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the routine to its first yield, then a step each fixed update until it ends.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Scene.s_routines.Add(routine);
		}
	}

	public class Transform {
		public Vector3 position;
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}
	}

	public struct Color {
		public static readonly Color red = new Color(1.0f, 0.0f, 0.0f);
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	/// <summary>
	/// A value, so a renderer copied by Instantiate gets a material of its own.
	/// </summary>
	public struct Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material;
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Collider : Component {
		public Bounds bounds;
	}

	public class AudioSource : Component {
		public void Play()
		{
			Scene.s_sounds++;
		}
	}

	public class WaitForFixedUpdate {
	}

	public static class Debug {
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
