// Stand-in for the Unity engine: game objects, components and their lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> Components = new List<Component>();
		internal bool KeptOnLoad;
		internal bool IsPrefab;
		private bool _ActiveSelf = true;
		private Transform _Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("GameObject")
		{
		}

		public GameObject(string Name)
		{
			name = Name;
			_Transform = new Transform();
			Attach(_Transform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return _Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (Destroyed || IsPrefab || !_ActiveSelf)
				{
					return false;
				}
				Transform Parent = _Transform.parent;
				return null == Parent || Parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool Value)
		{
			if (Value == _ActiveSelf)
			{
				return;
			}
			bool WasActive = activeInHierarchy;
			_ActiveSelf = Value;
			if (WasActive && !activeInHierarchy)
			{
				Engine.Deactivated(this);
			}
			else if (!WasActive && activeInHierarchy)
			{
				Engine.Activated(this);
			}
		}

		public bool CompareTag(string Tag)
		{
			return tag == Tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type Kind)
		{
			foreach (RequireComponent Needs in Kind.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (null == GetComponent(Needs.Required))
				{
					AddComponent(Needs.Required == typeof(Collider2D) ? typeof(BoxCollider2D) : Needs.Required);
				}
			}
			if (Kind == typeof(RectTransform) || Kind == typeof(Transform))
			{
				if (Kind == typeof(RectTransform) && !(_Transform is RectTransform))
				{
					RectTransform Replacement = new RectTransform();
					Replacement.TakeOver(_Transform);
					Components[Components.IndexOf(_Transform)] = Replacement;
					Replacement.gameObject = this;
					_Transform = Replacement;
				}
				return _Transform;
			}
			Component Part = (Component)Activator.CreateInstance(Kind, true);
			Attach(Part);
			Engine.Added(Part);
			return Part;
		}

		internal void Attach(Component Part)
		{
			Part.gameObject = this;
			Components.Add(Part);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type Kind)
		{
			foreach (Component Part in Components)
			{
				if (Kind.IsInstanceOfType(Part) && !Part.Destroyed)
				{
					return Part;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(GetComponents(typeof(T)));
		}

		public Component[] GetComponents(Type Kind)
		{
			List<Component> Found = new List<Component>();
			foreach (Component Part in Components)
			{
				if (Kind.IsInstanceOfType(Part) && !Part.Destroyed)
				{
					Found.Add(Part);
				}
			}
			return Found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type Kind)
		{
			Component[] Found = GetComponentsInChildren(Kind);
			return Found.Length > 0 ? Found[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Cast<T>(GetComponentsInChildren(typeof(T)));
		}

		/// <summary>
		/// Self first, then the children depth first; inactive objects are left out.
		/// </summary>
		public Component[] GetComponentsInChildren(Type Kind)
		{
			List<Component> Found = new List<Component>();
			CollectInChildren(Kind, Found);
			return Found.ToArray();
		}

		private void CollectInChildren(Type Kind, List<Component> Found)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			Found.AddRange(GetComponents(Kind));
			foreach (Transform Child in transform.Children)
			{
				Child.gameObject.CollectInChildren(Kind, Found);
			}
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type Kind)
		{
			Component[] Found = GetComponentsInParent(Kind);
			return Found.Length > 0 ? Found[0] : null;
		}

		public Component[] GetComponentsInParent(Type Kind)
		{
			List<Component> Found = new List<Component>();
			for (Transform Current = transform; null != Current; Current = Current.parent)
			{
				Found.AddRange(Current.gameObject.GetComponents(Kind));
			}
			return Found.ToArray();
		}

		private static T[] Cast<T>(Component[] Parts)
		{
			T[] Result = new T[Parts.Length];
			for (int Index = 0; Index < Parts.Length; Index++)
			{
				Result[Index] = (T)(object)Parts[Index];
			}
			return Result;
		}

		/// <summary>
		/// Calls the method of that name on every component of the object, whatever its access.
		/// </summary>
		public void SendMessage(string MethodName, object Value = null)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component Part in Components.ToArray())
			{
				MethodInfo Method = Engine.FindMethod(Part.GetType(), MethodName);
				if (null != Method && !Part.Destroyed)
				{
					Engine.Call(Part, Method, Value);
				}
			}
		}

		internal GameObject CopyTree(Transform Parent, Dictionary<Object, Object> Copies)
		{
			GameObject Copy = new GameObject(name);
			Copies[this] = Copy;
			Copy.tag = tag;
			Copy.layer = layer;
			Copy._ActiveSelf = _ActiveSelf;
			Copy.Components.Clear();
			foreach (Component Part in Components)
			{
				Component PartCopy = Part == _Transform ? (Component)Activator.CreateInstance(Part.GetType(), true) : (Component)Part.ShallowCopy();
				PartCopy.ResetCopy();
				Copy.Attach(PartCopy);
				Copies[Part] = PartCopy;
				if (Part == _Transform)
				{
					Copy._Transform = (Transform)PartCopy;
					Copy._Transform.CopyFrom(_Transform);
				}
			}
			if (null != Parent)
			{
				Copy.transform.SetParent(Parent);
			}
			foreach (Transform Child in transform.Children)
			{
				Child.gameObject.CopyTree(Copy.transform, Copies);
			}
			return Copy;
		}

		/// <summary>
		/// Ends the object, its children and its components at once.
		/// </summary>
		internal void End()
		{
			if (Destroyed)
			{
				return;
			}
			if (activeInHierarchy)
			{
				_ActiveSelf = false;
				Engine.Deactivated(this);
			}
			foreach (Transform Child in transform.Children.ToArray())
			{
				Child.gameObject.End();
			}
			// Every part is told before any is gone, so OnDestroy still finds its neighbours.
			foreach (Component Part in Components.ToArray())
			{
				Engine.Ended(Part);
			}
			foreach (Component Part in Components.ToArray())
			{
				Part.Destroyed = true;
			}
			if (null != transform.parent)
			{
				transform.parent.Children.Remove(transform);
			}
			Destroyed = true;
			Engine.Unregister(this);
		}
	}

	public class Component : Object
	{
		internal GameObject Owner;
		internal bool Awoken;
		internal bool Started;

		public GameObject gameObject
		{
			get { return Owner; }
			internal set { Owner = value; }
		}

		public Transform transform
		{
			get { return Owner.transform; }
		}

		public override string name
		{
			get { return Owner.name; }
			set { Owner.name = value; }
		}

		public string tag
		{
			get { return Owner.tag; }
			set { Owner.tag = value; }
		}

		public bool CompareTag(string Tag)
		{
			return Owner.CompareTag(Tag);
		}

		public T GetComponent<T>()
		{
			return Owner.GetComponent<T>();
		}

		public Component GetComponent(Type Kind)
		{
			return Owner.GetComponent(Kind);
		}

		public T[] GetComponents<T>()
		{
			return Owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return Owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Owner.GetComponentsInChildren<T>();
		}

		public T GetComponentInParent<T>()
		{
			return Owner.GetComponentInParent<T>();
		}

		public void SendMessage(string MethodName, object Value = null)
		{
			Owner.SendMessage(MethodName, Value);
		}

		internal virtual void ResetCopy()
		{
			Awoken = false;
			Started = false;
		}

		/// <summary>
		/// Ends this component alone.
		/// </summary>
		internal void End()
		{
			if (Destroyed)
			{
				return;
			}
			Engine.Ended(this);
			Destroyed = true;
			Owner.Components.Remove(this);
		}
	}

	/// <summary>
	/// A component that can be turned off.
	/// </summary>
	public class MonoBehaviour : Component
	{
		private bool _Enabled = true;
		internal bool Live;
		internal List<Coroutine> Routines = new List<Coroutine>();

		public bool enabled
		{
			get { return _Enabled; }
			set
			{
				if (value == _Enabled)
				{
					return;
				}
				_Enabled = value;
				if (Awoken && gameObject.activeInHierarchy && Live != value)
				{
					Live = value;
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _Enabled && !Destroyed && gameObject.activeInHierarchy; }
		}

		internal override void ResetCopy()
		{
			base.ResetCopy();
			Live = false;
			Routines = new List<Coroutine>();
		}

		public Coroutine StartCoroutine(IEnumerator Routine)
		{
			return Coroutine.Begin(this, Routine, null);
		}

		public Coroutine StartCoroutine(string MethodName, object Value = null)
		{
			MethodInfo Method = Engine.FindMethod(GetType(), MethodName);
			return Coroutine.Begin(this, (System.Collections.IEnumerator)Engine.Call(this, Method, Value), MethodName);
		}

		public void StopCoroutine(Coroutine Routine)
		{
			if (null != Routine)
			{
				Routine.Finish();
			}
		}

		public void StopCoroutine(string MethodName)
		{
			foreach (Coroutine Routine in Routines.ToArray())
			{
				if (Routine.MethodName == MethodName)
				{
					Routine.Finish();
				}
			}
		}

		public void StopCoroutine(IEnumerator Routine)
		{
			foreach (Coroutine Running in Routines.ToArray())
			{
				if (Running.Routine == Routine)
				{
					Running.Finish();
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine Routine in Routines.ToArray())
			{
				Routine.Finish();
			}
		}
	}
}
