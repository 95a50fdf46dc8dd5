// Stand-in for the Unity engine: Transform, the parent/child hierarchy with local and world position,
// rotation and scale (setting parent keeps the world placement, as in Unity).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each transform's local position, rotation and scale and gets world values by walking
	/// up through the parents; setting parent works the locals out again so the world placement
	/// stays. Unlike Unity, where localRotation is public, this stub makes it internal.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = new Vector3(1, 1, 1);
		[System.NonSerialized] internal Transform _parent;
		[System.NonSerialized] internal readonly List<Transform> _children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		internal Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				_localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
				if (gameObject.activeInHierarchy) PlayerLoop.AwakeHierarchy(gameObject);
			}
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}
}
