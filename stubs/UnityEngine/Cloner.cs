// Stand-in for the Unity engine's Instantiate: clones a whole hierarchy; references inside the
// clone point at the clone, references outside it are kept. Written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		public static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (root == null) return (Object)Map(original, map, true);
			List<GameObject> olds = Host.Subtree(root);
			var created = new List<GameObject>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			Host.building++;
			try
			{
				foreach (GameObject g in olds)
				{
					var n = new GameObject(g == root ? g.name + "(Clone)" : g.name) { tag = g.tag, layer = g.layer };
					map[g] = n;
					map[g.transform] = n.transform;
					created.Add(n);
					if (g != root) n.transform.SetParent(((GameObject)map[g.transform.parent.gameObject]).transform, false);
					n.transform.localPosition = g.transform.localPosition;
					n.transform.localRotation = g.transform.localRotation;
					n.transform.localScale = g.transform.localScale;
					n.SetActive(g.activeSelf);
					foreach (Component c in g.components)
					{
						if (c is Transform) continue;
						var copy = (Component)Activator.CreateInstance(c.GetType(), true);
						n.Attach(copy);
						map[c] = copy;
						pairs.Add(new KeyValuePair<Component, Component>(c, copy));
					}
				}
				Transform t = ((GameObject)map[root]).transform;
				t.position = position;
				t.rotation = rotation;
				foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				Host.building--;
			}
			if (Host.building == 0) Host.Wake(created);
			return (Object)map[original];
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
				// Every instance field is copied, private and unserialized ones too, where Unity's
				// Instantiate copies only serialized fields and leaves the rest as the constructor
				// sets them.
				foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(target, Map(f.GetValue(source), map, false));
			}
		}

		static object Map(object value, Dictionary<object, object> map, bool copyObject)
		{
			if (value == null || value is string || value is Delegate || value is Type) return value;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum) return value;
			if (value is Object o && !copyObject) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (!type.IsValueType && map.TryGetValue(value, out object known)) return known;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = copy;
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map, false), i);
				return copy;
			}
			object clone = memberwiseClone.Invoke(value, null);
			if (!type.IsValueType) map[value] = clone;
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
