/*
 * Stand-in for the Unity engine (not the real engine): objects, game objects, components and the
 * MonoBehaviour lifecycle, with only the members the game's scripts use. A destroyed object
 * compares equal to null and converts to false, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;
		internal long order = EngineHost.NextOrder();

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj) { if (obj) EngineHost.destroyQueue.Add(obj); }

		public static Object Instantiate(Object original)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) {
				GameObject copy = go.CloneInto(null);
				copy.name = go.name + "(Clone)";
				copy.AwakeAll();
				return copy;
			}
			// A component is copied on its own and keeps pointing at the original's game object,
			// without being added to it. Unity's Instantiate of a component clones the whole game
			// object and returns the matching component on the copy.
			Object clone = (Object)original.MemberwiseClone();
			clone.order = EngineHost.NextOrder();
			clone.name = original.name + "(Clone)";
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.Live().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, asset;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!asset) EngineHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) AwakeAll();
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!asset && activeInHierarchy && !EngineHost.building) EngineHost.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.FirstOrDefault(c => c is T && !c.destroyed) as T; }
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }

		/// <summary>Calls the named method, public or private, on every component of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToList()) {
				MethodInfo m = EngineHost.Method(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				m.Invoke(m.IsStatic ? null : c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			// Throws where Unity's SendMessage, with its default RequireReceiver option, only logs
			// an error.
			if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		public static GameObject Find(string name) { return EngineHost.Live().FirstOrDefault(g => g.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.Live().Where(g => g.tag == tag).ToArray(); }

		internal void AwakeAll()
		{
			if (asset || !activeInHierarchy || EngineHost.building) return;
			foreach (Component c in components.ToList()) EngineHost.Awake(c);
			foreach (Transform child in transform.children.ToList()) child.gameObject.AwakeAll();
		}

		internal GameObject CloneInto(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) {
				Component cc = c.Copy();
				cc.gameObject = copy;
				cc.order = EngineHost.NextOrder();
				copy.components.Add(cc);
			}
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Transform child in transform.children) child.gameObject.CloneInto(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return gameObject.GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		/// <summary>
		/// Fields are copied shallowly, so a list or array field is shared with the original.
		/// Unity's Instantiate copies serialized fields by value and leaves unserialized fields at
		/// their defaults.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = this, routine = routine };
			EngineHost.coroutines.Add(co);
			co.Step();
			return co;
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Adds the parent's position only, with no scale applied, while Unity also scales the
			// local position by the parent's scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 world = position; SetParentLocal(value); position = world; }
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}
	}
}
