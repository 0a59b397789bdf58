// Stand-in for UnityEngine's Transform (Unity engine): the hierarchy, positions (world position = parent's
// position + localPosition; no parent scale), rotation, and lookup of children by name or "a/b" path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// Like Unity, re-parenting keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				gameObject.Refresh();
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else EngineHost.roots.Remove(gameObject);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			else if (!gameObject.isAsset) EngineHost.roots.Add(gameObject);
		}

		/// <summary>
		/// Both accessors only add or subtract the parent's world position and ignore its rotation
		/// and scale, whereas Unity passes localPosition through the parent's rotation and scale,
		/// and through their inverse when setting.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Inactive children are found too; "" is this transform.
		public Transform Find(string path)
		{
			Transform current = this;
			if (path == "") return current;
			foreach (string part in path.Split('/'))
			{
				current = current.children.Find(child => child.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }
	}
}
