// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// plain objects with components, a transform tree, activation and the lifecycle calls the game relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

	public class Object
	{
		internal bool destroyed;
		internal bool pendingDestroy;

		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public HideFlags hideFlags { get; set; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a)) return IsNull(b);
			return !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			Cloner.Clone(go, map);
			return map[original];
		}

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			obj.pendingDestroy = true;
			Host.pendingDestroys.Add(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		/// <summary>
		/// Does nothing, since there are no scene loads here, where Unity moves the object out of
		/// the loaded scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken && !gameObject.isAsset)
					Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingOn;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool endOfFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			Host.Step(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var co in Host.coroutines.Where(c => c.owner == (object)this && c.routine == routine)) co.done = true;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			routine.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var co in Host.coroutines.Where(c => c.owner == (object)this)) co.done = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool isBlank;
		internal bool described;
		internal bool activeSelfValue = true;
		internal long order;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false, false) { }

		internal GameObject(string name, bool asset, bool blank)
		{
			this.name = name;
			isAsset = asset;
			isBlank = blank;
			order = ++Host.created;
			// Every object gets a RectTransform, where Unity gives a new GameObject a plain
			// Transform.
			var t = new RectTransform { gameObject = this };
			components.Add(t);
			transform = t;
			if (!asset) Host.roots.Add(this);
			Host.Changed();
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			var wasActive = activeInHierarchy;
			activeSelfValue = value;
			Host.Changed();
			if (!isAsset && wasActive != activeInHierarchy) Host.ActivationChanged(this, !wasActive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return Host.AddComponent(this, type, null); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			var found = components.FirstOrDefault(c => type.IsInstanceOfType(c));
			// A blank object that has not been described adds a missing component on request,
			// where Unity returns null.
			if (found == null && isBlank && !described && Host.CanAdd(type)) found = AddComponent(type);
			return found;
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
			// The same fallback puts a missing component on this object itself rather than
			// returning null.
			if (found == null && isBlank && !described && Host.CanAdd(typeof(T))) found = GetComponent<T>();
			return found;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, list);
		}
	}
}
