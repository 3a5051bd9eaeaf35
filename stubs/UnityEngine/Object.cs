// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain engine written from this project's scripts, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other) { return other is Object o ? this == o : other is null && destroyed; }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// The short type name is used, as in "Door (GameObject)", where Unity gives the full name,
		/// "Door (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		/// <summary>Every component of the type on an active object, in the order they were made.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			var found = new List<T>();
			foreach (Component c in Host.components)
				if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) found.Add(t);
			return found.ToArray();
		}

		/// <summary>Done at the end of the frame, or t seconds of scaled time later.</summary>
		public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object is kept by marking its root, unlike Unity, which accepts only root
			// objects and their components for DontDestroyOnLoad.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		/// <summary>
		/// With no name given, the object is called "GameObject", where Unity names it "New Game
		/// Object".
		/// </summary>
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			Host.objects.Add(this);
			Host.buildList?.Add(this);
			Attach(new Transform());
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) { return Host.objects.Find(g => g.name == name && g.activeInHierarchy); }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Host.HierarchyChanged(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b) Host.Refresh(b);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Host.Register(c);
		}

		/// <summary>Calls the method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!Host.Send(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b) Host.Refresh(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			var method = Host.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(Time.time + time, this, methodName)); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (newParent == null) newParent = null;
			if (ReferenceEquals(parentTransform, newParent)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool before = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 p = newParent == null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3(Divide(scale.x, p.x), Divide(scale.y, p.y), Divide(scale.z, p.z));
			}
			if (before != gameObject.activeInHierarchy) Host.HierarchyChanged(gameObject);
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

		/// <summary>A child by name, or a path of names split by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, and AddComponent never reads this attribute, so no required
		/// component is added, unlike Unity, which adds it along with the script.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
