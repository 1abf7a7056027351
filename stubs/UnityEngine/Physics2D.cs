// Stand-in for the Unity engine: plain 2D physics with axis-aligned shapes. Bodies fall, take
// forces over the fixed step, move axis by axis and stop against solid colliders; ground friction
// brings their horizontal speed to exactly 0. Trigger messages go to both sides of each pair in
// which one collider is a trigger and one side has a body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyInterpolation2D
	{
		None,
		Interpolate,
		Extrapolate
	}

	public class Rigidbody2D : Component
	{
		internal Vector2 Force;
		private bool Sleeping;

		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		/// <summary>
		/// This is stored only, since the step never reads it. Unity uses it to smooth the drawn
		/// position between physics steps.
		/// </summary>
		public RigidbodyInterpolation2D interpolation;

		public void AddForce(Vector2 Value)
		{
			Force += Value;
			Sleeping = false;
		}

		public void Sleep()
		{
			Sleeping = true;
			velocity = Vector2.zero;
			Force = Vector2.zero;
		}

		public void WakeUp()
		{
			Sleeping = false;
		}

		public bool IsSleeping()
		{
			return Sleeping;
		}
	}

	public abstract class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 offset;

		public bool isActiveAndEnabled
		{
			get { return enabled && !Destroyed && gameObject.activeInHierarchy; }
		}

		public Rigidbody2D attachedRigidbody
		{
			get { return gameObject.GetComponentInParent<Rigidbody2D>(); }
		}

		internal abstract Vector2 HalfSize { get; }

		internal Vector2 Center
		{
			get { return (Vector2)transform.position + offset; }
		}

		internal bool Overlaps(Collider2D Other)
		{
			Vector2 Distance = Center - Other.Center;
			Vector2 Reach = HalfSize + Other.HalfSize;
			return Math.Abs(Distance.x) < Reach.x - 0.0001f && Math.Abs(Distance.y) < Reach.y - 0.0001f;
		}

		internal bool Overlaps(Vector2 Point, float Radius)
		{
			Vector2 Near = Center - Point;
			float x = Math.Max(Math.Abs(Near.x) - HalfSize.x, 0f);
			float y = Math.Max(Math.Abs(Near.y) - HalfSize.y, 0f);
			return x * x + y * y <= Radius * Radius;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 HalfSize
		{
			get { return size / 2f; }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 HalfSize
		{
			// A circle is treated as a square of side twice the radius, both for overlaps and for
			// blocking. In Unity, circle colliders are round.
			get { return new Vector2(radius, radius); }
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>
		/// The ground's friction coefficient.
		/// </summary>
		private const float Friction = 0.6f;

		private static Dictionary<long, Collider2D[]> Touching = new Dictionary<long, Collider2D[]>();

		public static Collider2D OverlapCircle(Vector2 Point, float Radius, int LayerMask)
		{
			Collider2D[] Found = OverlapCircleAll(Point, Radius, LayerMask);
			return Found.Length > 0 ? Found[0] : null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 Point, float Radius, int LayerMask)
		{
			List<Collider2D> Found = new List<Collider2D>();
			foreach (Collider2D Candidate in Colliders())
			{
				if (0 != ((1 << Candidate.gameObject.layer) & LayerMask) && Candidate.Overlaps(Point, Radius))
				{
					Found.Add(Candidate);
				}
			}
			return Found.ToArray();
		}

		private static List<Collider2D> Colliders()
		{
			List<Collider2D> Found = new List<Collider2D>();
			foreach (GameObject Candidate in Engine.SceneObjects())
			{
				if (Candidate.activeInHierarchy)
				{
					foreach (Component Part in Candidate.Components)
					{
						if (Part is Collider2D && ((Collider2D)Part).enabled)
						{
							Found.Add((Collider2D)Part);
						}
					}
				}
			}
			return Found;
		}

		internal static void Step(float Step)
		{
			List<Collider2D> All = Colliders();
			foreach (GameObject Candidate in Engine.SceneObjects())
			{
				Rigidbody2D Body = Candidate.activeInHierarchy ? Candidate.GetComponent<Rigidbody2D>() : null;
				if (null != Body && !Body.IsSleeping())
				{
					Move(Body, All, Step);
				}
			}
			// Only trigger pairs get messages. Solids that touch send nothing in this stub, while
			// Unity also sends OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D.
			Touch(All);
		}

		private static void Move(Rigidbody2D Body, List<Collider2D> All, float Step)
		{
			Body.velocity += Body.Force / Body.mass * Step + gravity * Body.gravityScale * Step;
			Body.Force = Vector2.zero;
			List<Collider2D> Own = new List<Collider2D>();
			List<Collider2D> Others = new List<Collider2D>();
			foreach (Collider2D Part in All)
			{
				if (!Part.isTrigger)
				{
					(Part.attachedRigidbody == Body ? Own : Others).Add(Part);
				}
			}
			float Blocked = MoveAxis(Body, Own, Others, new Vector2(Body.velocity.x * Step, 0));
			if (0 != Blocked)
			{
				Body.velocity.x = 0;
			}
			Blocked = MoveAxis(Body, Own, Others, new Vector2(0, Body.velocity.y * Step));
			if (0 != Blocked)
			{
				Body.velocity.y = 0;
			}
			if (Blocked < 0)
			{
				float Slowing = Friction * Math.Abs(gravity.y) * Body.gravityScale * Step;
				Body.velocity.x = Math.Abs(Body.velocity.x) <= Slowing ? 0f : Body.velocity.x - Math.Sign(Body.velocity.x) * Slowing;
			}
		}

		/// <summary>
		/// Moves the body and puts it flush against the first solid it runs into; returns the sign
		/// of the blocked direction, or 0.
		/// </summary>
		private static float MoveAxis(Rigidbody2D Body, List<Collider2D> Own, List<Collider2D> Others, Vector2 Way)
		{
			if (Way == Vector2.zero)
			{
				return 0;
			}
			Body.transform.position += (Vector3)Way;
			float Sign = Way.x != 0 ? Math.Sign(Way.x) : Math.Sign(Way.y);
			bool Horizontal = Way.x != 0;
			float Back = 0;
			foreach (Collider2D Mine in Own)
			{
				foreach (Collider2D Solid in Others)
				{
					if (Mine.Overlaps(Solid))
					{
						float Depth = Horizontal
							? (Mine.HalfSize.x + Solid.HalfSize.x) - Math.Abs(Mine.Center.x - Solid.Center.x)
							: (Mine.HalfSize.y + Solid.HalfSize.y) - Math.Abs(Mine.Center.y - Solid.Center.y);
						Back = Math.Max(Back, Math.Min(Depth, Math.Abs(Horizontal ? Way.x : Way.y)));
					}
				}
			}
			if (Back > 0)
			{
				Body.transform.position -= (Vector3)(Horizontal ? new Vector2(Sign * Back, 0) : new Vector2(0, Sign * Back));
				return Sign;
			}
			return 0;
		}

		/// <summary>
		/// Sends enter, stay and exit messages for the trigger pairs.
		/// </summary>
		private static void Touch(List<Collider2D> All)
		{
			Dictionary<long, Collider2D[]> Now = new Dictionary<long, Collider2D[]>();
			foreach (Collider2D Mine in All)
			{
				Rigidbody2D Body = Mine.attachedRigidbody;
				if (null == Body)
				{
					continue;
				}
				foreach (Collider2D Other in All)
				{
					if (Other != Mine && (Mine.isTrigger || Other.isTrigger) && Other.attachedRigidbody != Body && Mine.Overlaps(Other))
					{
						int Low = Math.Min(Mine.GetInstanceID(), Other.GetInstanceID());
						int High = Math.Max(Mine.GetInstanceID(), Other.GetInstanceID());
						Now[((long)Low << 32) | (uint)High] = new Collider2D[] { Mine, Other };
					}
				}
			}
			Dictionary<long, Collider2D[]> Before = Touching;
			Touching = Now;
			foreach (KeyValuePair<long, Collider2D[]> Pair in Before)
			{
				if (!Now.ContainsKey(Pair.Key))
				{
					Tell(Pair.Value, "OnTriggerExit2D");
				}
			}
			foreach (KeyValuePair<long, Collider2D[]> Pair in Now)
			{
				Tell(Pair.Value, Before.ContainsKey(Pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			}
		}

		private static void Tell(Collider2D[] Pair, string Message)
		{
			for (int Side = 0; Side < 2; Side++)
			{
				GameObject Target = Pair[Side].gameObject;
				if (!Pair[Side].Destroyed && Target.activeInHierarchy)
				{
					foreach (Component Part in Target.Components.ToArray())
					{
						if (Part is MonoBehaviour && !Part.Destroyed)
						{
							Engine.Send(Part, Message, Pair[1 - Side]);
						}
					}
				}
			}
		}

		internal static void Clear()
		{
			Touching.Clear();
		}
	}
}
