// Stand-in for Unity's Transform and RectTransform: the parent/children tree, sibling order, Find,
// and plain position/scale/size values (nothing is laid out or drawn).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Parent and child lists are kept in step on each move. Unlike Unity, SetParent without
	/// keeping world position puts the object at its new parent's position. Find on a blank object
	/// creates a missing child instead of returning null.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentValue;

		public Vector3 position { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (parentValue == newParent) return;
			var wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			else Host.roots.Remove(gameObject);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (!gameObject.isAsset) Host.roots.Add(gameObject);
			if (!worldPositionStays) position = newParent != null ? newParent.position : Vector3.zero;
			Host.Changed();
			if (wasActive != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, !wasActive);
		}

		public int GetSiblingIndex() { return parentValue != null ? parentValue.children.IndexOf(this) : 0; }

		public void SetSiblingIndex(int index)
		{
			if (parentValue == null) return;
			parentValue.children.Remove(this);
			parentValue.children.Insert(Mathf.Clamp(index, 0, parentValue.children.Count), this);
			Host.Changed();
		}

		public Transform Find(string path)
		{
			var current = this;
			foreach (var part in path.Split('/'))
			{
				var next = current.children.Find(c => c.gameObject.name == part);
				if (next == null && current.gameObject.isBlank) next = Host.NewChild(current.gameObject, part).transform;
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		public Vector2 anchoredPosition { get; set; }

		public Vector2 anchorMin { get; set; }

		public Vector2 anchorMax { get; set; } = new Vector2(1, 1);

		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}
}
