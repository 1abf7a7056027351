// Stand-in for the Unity engine: the base of every engine object. A destroyed object compares
// equal to null and converts to false, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int NextInstanceID = 0;

		private int InstanceID = ++NextInstanceID;
		private string _Name = string.Empty;
		internal bool Destroyed;

		public virtual string name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public int GetInstanceID()
		{
			return InstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		private static bool IsNull(Object Value)
		{
			return ReferenceEquals(Value, null) || Value.Destroyed;
		}

		public static bool operator ==(Object Left, Object Right)
		{
			if (IsNull(Left) || IsNull(Right))
			{
				return IsNull(Left) && IsNull(Right);
			}
			return ReferenceEquals(Left, Right);
		}

		public static bool operator !=(Object Left, Object Right)
		{
			return !(Left == Right);
		}

		public static implicit operator bool(Object Value)
		{
			return !IsNull(Value);
		}

		public override bool Equals(object Other)
		{
			return this == (Other as Object) && (Other is Object || Other == null);
		}

		public override int GetHashCode()
		{
			return InstanceID;
		}

		/// <summary>
		/// The object ends at the end of the current frame.
		/// </summary>
		public static void Destroy(Object Target)
		{
			if (!IsNull(Target))
			{
				Engine.DestroyLater(Target);
			}
		}

		public static void DestroyImmediate(Object Target)
		{
			if (IsNull(Target))
			{
				return;
			}
			if (Target is GameObject)
			{
				((GameObject)Target).End();
			}
			else if (Target is Component)
			{
				((Component)Target).End();
			}
			else
			{
				Target.Destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object Target)
		{
			GameObject Owner = Target is Component ? ((Component)Target).gameObject : Target as GameObject;
			if (Owner != null)
			{
				Owner.transform.root.gameObject.KeptOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectOfType(typeof(T)) as T;
		}

		public static Object FindObjectOfType(Type Kind)
		{
			Object[] Found = FindObjectsOfType(Kind);
			return Found.Length > 0 ? Found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> Result = new List<T>();
			foreach (Object Found in FindObjectsOfType(typeof(T)))
			{
				Result.Add((T)Found);
			}
			return Result.ToArray();
		}

		public static Object[] FindObjectsOfType(Type Kind)
		{
			List<Object> Result = new List<Object>();
			foreach (GameObject Candidate in Engine.SceneObjects())
			{
				if (!Candidate.activeInHierarchy)
				{
					continue;
				}
				if (Kind.IsInstanceOfType(Candidate))
				{
					Result.Add(Candidate);
				}
				foreach (Component Part in Candidate.Components)
				{
					if (Kind.IsInstanceOfType(Part))
					{
						Result.Add(Part);
					}
				}
			}
			return Result.ToArray();
		}

		public static T Instantiate<T>(T Original) where T : Object
		{
			return (T)Instantiate((Object)Original);
		}

		/// <summary>
		/// Copies the object with its children and components; references inside the copied tree
		/// point into the copy.
		/// </summary>
		public static Object Instantiate(Object Original)
		{
			// Only a GameObject or a Component can be copied here; any other Object fails this
			// cast. Unity can also copy other objects, such as a ScriptableObject.
			GameObject Source = Original is Component ? ((Component)Original).gameObject : (GameObject)Original;
			Dictionary<Object, Object> Copies = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			Engine.Hold();
			GameObject Copy = Source.CopyTree(null, Copies);
			foreach (Object Made in Copies.Values)
			{
				if (Made is Component)
				{
					RemapFields(Made, Copies);
				}
			}
			Copy.transform.position = Source.transform.position;
			Engine.Release();
			return Copies[Original];
		}

		private static void RemapFields(Object Target, Dictionary<Object, Object> Copies)
		{
			for (Type Kind = Target.GetType(); Kind != null && Kind != typeof(Component); Kind = Kind.BaseType)
			{
				foreach (FieldInfo Field in Kind.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object Value = Field.GetValue(Target);
					if (Value is Object && Copies.ContainsKey((Object)Value))
					{
						Field.SetValue(Target, Copies[(Object)Value]);
					}
					else if (Value is Array && typeof(Object).IsAssignableFrom(Value.GetType().GetElementType()))
					{
						Array Items = (Array)((Array)Value).Clone();
						for (int Index = 0; Index < Items.Length; Index++)
						{
							Object Item = Items.GetValue(Index) as Object;
							if (!ReferenceEquals(Item, null) && Copies.ContainsKey(Item))
							{
								Items.SetValue(Copies[Item], Index);
							}
						}
						Field.SetValue(Target, Items);
					}
				}
			}
		}

		internal Object ShallowCopy()
		{
			Object Copy = (Object)MemberwiseClone();
			Copy.InstanceID = ++NextInstanceID;
			Copy.Destroyed = false;
			return Copy;
		}

		internal sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();

			public bool Equals(Object Left, Object Right)
			{
				return ReferenceEquals(Left, Right);
			}

			public int GetHashCode(Object Value)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Value);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type Required;

		public RequireComponent(Type Required)
		{
			this.Required = Required;
		}
	}
}
