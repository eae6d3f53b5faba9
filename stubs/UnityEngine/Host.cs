// Stand-in for the Unity player loop. The player program (stubs/Player) and the tests drive it: frames with a
// fixed simulated time step, Start/Update/LateUpdate, coroutines, deferred Destroy, component creation with the
// serialized fields a prefab would have held, and the scene's root objects for printing the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static long created;
		internal static float time;
		internal static int frame;
		internal static bool inFrame;
		private static int fillDepth;
		internal static readonly Dictionary<Component, HashSet<string>> described = new Dictionary<Component, HashSet<string>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Simulated seconds per frame.</summary>
		public static float FrameStep = 1f / 30f;

		/// <summary>Application.persistentDataPath.</summary>
		public static string DataPath { get; set; } = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "..", "soccer-data"));

		/// <summary>Application.dataPath: the folder that holds assets/ and Resources/.</summary>
		public static string AppPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

		/// <summary>Goes up whenever something a person can see changes (texts, buttons, objects).</summary>
		public static int ChangeCount { get; private set; }

		public static IReadOnlyList<GameObject> Roots { get { return roots; } }

		public static float Time { get { return time; } }

		internal static void Changed() { ChangeCount++; }

		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>A blank scene object, as a scene of its own would hold it.</summary>
		public static GameObject NewBlankObject(string name) { return new GameObject(name, false, true); }

		public static void Frame()
		{
			inFrame = true;
			frame++;
			// Simulated time advances by exactly FrameStep on each call, however long the frame
			// takes in real time.
			time += FrameStep;
			var behaviours = Behaviours();
			foreach (var b in behaviours)
			{
				if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in behaviours) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame) continue;
				if (co.waitingOn is Coroutine other ? other.done : co.waitingOn is WaitForSeconds ? time >= co.resumeAt - 1e-4f : frame >= co.resumeFrame) Step(co);
			}
			foreach (var b in behaviours) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
			foreach (var co in coroutines.ToArray()) if (!co.done && co.endOfFrame && frame >= co.resumeFrame) Step(co);
			foreach (var obj in pendingDestroys.ToArray()) DestroyNow(obj);
			pendingDestroys.Clear();
			coroutines.RemoveAll(c => c.done);
			// Keys come only from PressKey and count as down for just the next Frame, where Unity
			// reads real input devices.
			keysDown.Clear();
			inFrame = false;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var root in roots.ToArray()) CollectBehaviours(root, list);
			return list;
		}

		private static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeSelfValue) return;
			list.AddRange(go.components.OfType<MonoBehaviour>());
			foreach (var child in go.transform.children.ToArray()) CollectBehaviours(child.gameObject, list);
		}

		internal static void Step(Coroutine co)
		{
			co.waitingOn = null;
			co.endOfFrame = false;
			while (true)
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy || co.stack.Count == 0)
				{
					co.done = true;
					return;
				}
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				var yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (yielded is WaitForSeconds wait) co.resumeAt = time + wait.seconds;
				else if (yielded is WaitForEndOfFrame)
				{
					co.endOfFrame = true;
					co.resumeFrame = inFrame ? frame : frame + 1;
				}
				else co.resumeFrame = frame + 1;
				co.waitingOn = yielded is Coroutine || yielded is WaitForSeconds ? yielded : null;
				return;
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var parent = go.transform.parent;
				DestroyTree(go);
				if (parent != null) parent.children.Remove(go.transform);
				roots.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
			Changed();
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (var mb in go.components.OfType<MonoBehaviour>()) if (mb.awoken) Call(mb, "OnDestroy");
			foreach (var c in go.components) c.destroyed = true;
			go.destroyed = true;
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				if (nowActive)
				{
					if (!mb.awoken) Awake(mb);
					else if (mb.enabled) Call(mb, "OnEnable");
				}
				else
				{
					foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
					if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfValue) ActivationChanged(child.gameObject, nowActive);
		}

		private static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void Call(Component target, string method)
		{
			var type = target.GetType();
			var key = type.FullName + "." + method;
			if (!methods.TryGetValue(key, out var info))
			{
				for (var t = type; t != null && info == null; t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = info;
			}
			if (info == null) return;
			try { info.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !typeof(Transform).IsAssignableFrom(type);
		}

		internal static Component AddComponent(GameObject go, Type type, Action<Component> init)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var required in new[] { req.m_Type0, req.m_Type1 })
					if (required != null && CanAdd(required) && !go.components.Any(c => required.IsInstanceOfType(c))) AddComponent(go, required, null);
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = go;
			go.components.Add(component);
			init?.Invoke(component);
			if (go.isBlank && type.Assembly != typeof(Host).Assembly) Fill(component);
			if (component is MonoBehaviour mb && !go.isAsset && go.activeInHierarchy) Awake(mb);
			Changed();
			return component;
		}

		internal static GameObject NewChild(GameObject parent, string name)
		{
			var child = new GameObject(name, parent.isAsset, true);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		/// <summary>Fields that Unity would serialize: public or [SerializeField], of a type it can store.</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && IsSerializable(f.FieldType))
						yield return f;
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			return (t.IsValueType && t.Namespace == typeof(Host).Namespace) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>What the prefab would have held in the component's empty serialized fields.</summary>
		private static void Fill(Component component)
		{
			// Caps the nesting, because filling a field can add components to a new child, and
			// those components are filled in turn.
			if (fillDepth > 10) return;
			fillDepth++;
			try
			{
				foreach (var f in SerializedFields(component.GetType()))
				{
					var value = f.GetValue(component);
					if (described.TryGetValue(component, out var set) && set.Contains(f.Name)) continue;
					if (value != null && !(value is Object o && !o)) continue;
					var t = f.FieldType;
					object filled = null;
					if (t == typeof(GameObject) || CanAdd(t) || typeof(Transform).IsAssignableFrom(t))
					{
						var go = FieldObject(component.gameObject, f.Name);
						filled = t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.GetComponent(t);
					}
					else if (Assets.IsAsset(t)) filled = Assets.Blank(t, f.Name);
					else if (t.IsArray) filled = Array.CreateInstance(t.GetElementType(), 0);
					else if (t == typeof(string)) filled = string.Empty;
					else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) filled = Activator.CreateInstance(t);
					if (filled != null) f.SetValue(component, filled);
				}
			}
			finally { fillDepth--; }
		}

		private static GameObject FieldObject(GameObject owner, string fieldName)
		{
			// A field whose name contains prefab gets a new asset object outside the scene roots.
			// Any other field reuses a child with the field's name or adds one.
			if (fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) return new GameObject(fieldName, true, true);
			var existing = owner.transform.children.FirstOrDefault(c => c.gameObject.name == fieldName);
			return existing != null ? existing.gameObject : NewChild(owner, fieldName);
		}

		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic || asm.FullName.StartsWith("System") || asm.FullName.StartsWith("Microsoft")) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				var found = types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				if (found != null) return found;
			}
			throw new Exception("No component type named " + name);
		}
	}
}
