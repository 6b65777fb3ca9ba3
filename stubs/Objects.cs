// A stand-in for the Unity engine: its scene objects and components, with only the members that
// the game's scripts and the example host call. It is not Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Adds a copy of a scene object named "name(Clone)" at the position, with the original's
		/// active flag and sprite.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.active = source.active;
			SpriteRenderer renderer = source.GetComponent<SpriteRenderer>();
			if (renderer != null)
			{
				copy.AddComponent<SpriteRenderer>().sprite = renderer.sprite;
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public bool active;

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			this.active = true;
			this.transform = this.AddComponent<Transform>();
			Host.Objects.Add(this);
		}

		public void SetActive(bool value)
		{
			this.active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in this.components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>Adds the component and, for a behaviour, runs its Awake at once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = this.name;
			this.components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Host.Behaviours.Add(behaviour);
				behaviour.Call("Awake");
			}
			return component;
		}

		internal void Destroy()
		{
			this.destroyed = true;
			foreach (Component component in this.components)
			{
				component.destroyed = true;
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Calls the named method, private ones too, once that much frame time has passed.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.Invokes.Add((this, methodName, Host.Clock + time));
		}

		internal void Call(string methodName)
		{
			MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(this, null);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
