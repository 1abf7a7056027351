// Stand-in for the Unity engine: positions and the parent hierarchy. A child keeps its offset to
// its parent, so a moving parent carries its children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> Children = new List<Transform>();
		private Transform _Parent;
		private Vector3 LocalPosition = Vector3.zero;

		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position is only the parent's position plus the local offset, ignoring the
			// parent's rotation and scale, unlike Unity, which applies both.
			get { return null == _Parent ? LocalPosition : _Parent.position + LocalPosition; }
			set { LocalPosition = null == _Parent ? value : value - _Parent.position; }
		}

		public Transform parent
		{
			get { return _Parent; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return null == _Parent ? this : _Parent.root; }
		}

		/// <summary>
		/// Keeps the world position.
		/// </summary>
		public void SetParent(Transform Parent)
		{
			bool WasActive = gameObject.activeInHierarchy;
			Vector3 World = position;
			if (null != _Parent)
			{
				_Parent.Children.Remove(this);
			}
			_Parent = Parent;
			if (null != _Parent)
			{
				_Parent.Children.Add(this);
			}
			position = World;
			if (WasActive && !gameObject.activeInHierarchy)
			{
				Engine.Deactivated(gameObject);
			}
			else if (!WasActive && gameObject.activeInHierarchy)
			{
				Engine.Activated(gameObject);
			}
		}

		/// <summary>
		/// Matches direct children by exact name only; Unity's lookup also takes slash-separated
		/// paths.
		/// </summary>
		public Transform FindChild(string Name)
		{
			foreach (Transform Child in Children)
			{
				if (Child.name == Name)
				{
					return Child;
				}
			}
			return null;
		}

		public Transform GetChild(int Index)
		{
			return Children[Index];
		}

		internal void TakeOver(Transform Previous)
		{
			CopyFrom(Previous);
			_Parent = Previous._Parent;
			Children = Previous.Children;
			if (null != _Parent)
			{
				_Parent.Children[_Parent.Children.IndexOf(Previous)] = this;
			}
			foreach (Transform Child in Children)
			{
				Child._Parent = this;
			}
		}

		internal virtual void CopyFrom(Transform Source)
		{
			LocalPosition = Source.LocalPosition;
			localScale = Source.localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		internal override void CopyFrom(Transform Source)
		{
			base.CopyFrom(Source);
			if (Source is RectTransform)
			{
				sizeDelta = ((RectTransform)Source).sizeDelta;
			}
		}
	}
}
