/*
 * Thin builders that each create one object or add one component, set the few values a scene needs
 * and return it, so scene code can nest the calls. Obj is the base that every object-making helper
 * goes through. Clips and Set take loose input: untyped name and length pairs, and a field given
 * by name.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	/// <summary>Small helpers that build scene objects the way a scene file describes them.</summary>
	static class Make
	{
		/// <summary>
		/// The parent is set with worldPositionStays false before the position, so x and y are
		/// local to the parent; activation comes last, after the tag.
		/// </summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			if (tag != null) go.tag = tag;
			go.SetActive(active);
			return go;
		}

		public static Text Label(string name, Transform parent, string text = "")
		{
			var label = Obj(name, parent).AddComponent<Text>();
			label.text = text;
			return label;
		}

		public static Image Picture(string name, Transform parent, Sprite sprite = null)
		{
			var image = Obj(name, parent).AddComponent<Image>();
			image.sprite = sprite;
			return image;
		}

		public static ParticleSystem Particles(string name, Transform parent, float x = 0, float y = 0)
		{
			return Obj(name, parent, x, y).AddComponent<ParticleSystem>();
		}

		/// <summary>
		/// Box defaults to a trigger, so solid floors and bodies pass trigger false; an offset y of
		/// height / 2 puts the box's bottom on the origin.
		/// </summary>
		public static BoxCollider2D Box(GameObject go, float width, float height, float x = 0, float y = 0, bool trigger = true)
		{
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.offset = new Vector2(x, y);
			box.isTrigger = trigger;
			return box;
		}

		public static Rigidbody2D Body(GameObject go, bool kinematic, float gravityScale = 1)
		{
			var body = go.AddComponent<Rigidbody2D>();
			body.isKinematic = kinematic;
			body.gravityScale = gravityScale;
			return body;
		}

		/// <summary>An Animation with clips given as name, length pairs.</summary>
		public static Animation Clips(GameObject go, params object[] clips)
		{
			var anim = go.AddComponent<Animation>();
			// Arguments must alternate name then length; each length is unboxed with (float), so
			// it has to be written as a float such as 0.5f or 1f, since a boxed int fails that
			// cast.
			for (int i = 0; i < clips.Length; i += 2) anim.AddClip((string)clips[i], (float)clips[i + 1]);
			return anim;
		}

		public static Renderer Look(GameObject go, string material)
		{
			var renderer = go.AddComponent<Renderer>();
			renderer.material = new Material(material);
			return renderer;
		}

		public static Sprite Art(string name) { return new Sprite(name); }

		/// <summary>Sets a serialized field that the script keeps private.</summary>
		public static void Set(object target, string field, object value)
		{
			// NonPublic lets private serialized fields be set, but a private field is found only
			// when it is declared on the target's own runtime type.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}
	}
}
