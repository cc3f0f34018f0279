// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and the inspector attributes. Nothing is drawn; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives only the name; Unity's also adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { if (obj != null) Engine.destroyAtEndOfFrame.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (obj != null) obj.destroyNow(); }
		internal virtual void destroyNow() { destroyed = true; }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.sceneObjects().SelectMany(g => g.components).OfType<T>().ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		// Copies a GameObject, or a component's GameObject, with its children and components; public
		// and [SerializeField] fields are copied and references inside the copied hierarchy point at the copy.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = copyTree(source, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component c && !(c is Transform))
				{
					copyFields(c, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.awake(copy);
			return (T)map[original];
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.setParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var added = (Component)Activator.CreateInstance(c.GetType());
				added.owner = copy;
				copy.components.Add(added);
				map[c] = added;
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				copyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void copyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Public fields marked NonSerialized are copied here too, unlike Unity's
					// Instantiate, which does not copy them.
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
					{
						f.SetValue(target, copyValue(f.GetValue(source), map));
					}
				}
			}
		}

		static object copyValue(object value, Dictionary<object, object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			}
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(copyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute)))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
				copyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public Transform transform { get; }
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { owner = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { owner = this };
			components.Add(c);
			Engine.awake(this);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value)
		{
			active = value;
			Engine.awake(this);
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name containing '/' as a path through
		/// parents.
		/// </summary>
		public static GameObject Find(string name) { return Engine.sceneObjects().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.sceneObjects().FirstOrDefault(g => g.tag == tag); }

		internal override void destroyNow()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.destroyNow();
			}
			transform.setParent(null, false);
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			components.Clear();
			Engine.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		internal override void destroyNow()
		{
			if (this is Transform) return;
			owner.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the coroutine at once up to its first yield; the frame loop resumes it.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		/// <summary>
		/// A plain field that is never combined with a parent's rotation, unlike Unity's rotation,
		/// which is in world space.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Transform parent { get { return parentTransform; } set { setParent(value, true); } }
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;

		internal void setParent(Transform value, bool keepWorldPosition)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (keepWorldPosition) position = world;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
