/**
<summary>
Holds all constant values.
</summary>
*/
public abstract class GameConstants
{
	/// <summary>
	/// The protected constructor on an abstract class means it can't be created, only derived from;
	/// the nested Orientation, Input, Animations, Params, TypeOfDeath, Values and Triggers classes
	/// use the same pattern.
	/// </summary>
	protected GameConstants () {}

	/**
	<summary>
	Name of the G.A.M.E. Gameobject that holds all actors.
	</summary>
	<value>
	The G.A.M.E. Gameobject that holds all actors.
	</value>
	*/
	public static string ActorsGameObject
	{
		get
		{
			return "Actors";
		}
	}

	/// <summary>
	/// Each getter returns the same literal on every call, so these properties act as named
	/// constants.
	/// </summary>
	public static string TagMusic
	{
		get
		{
			return "Music";
		}
	}
	public static string TagPlayer
	{
		get
		{
			return "Player";
		}
	}

	/**
	<summary>
	Orientation related constants.
	</summary>
	*/
	public abstract class Orientation
	{
		protected Orientation () {}

		public static string Horizontal
		{
			get
			{
				return "Horizontal";
			}
		}

		public static string Vertical
		{
			get
			{
				return "Vertical";
			}
		}
	}

	/**
	<summary>
	Supported listener methods for MonoBehaviours.
	</summary>
	*/
	public static class MessageListeners
	{
		/// <summary>
		/// These are the message names GameManager sends with SendMessage to the level-load
		/// progress UI; OnProgressUpdate carries a progress float up to 1, and OnActivationAllowed
		/// carries no argument.
		/// </summary>
		public static string OnProgressUpdate
		{
			get
			{
				return "OnProgressUpdate";
			}
		}
		public static string OnActivationAllowed
		{
			get
			{
				return "OnActivationAllowed";
			}
		}
	}

	/**
	<summary>
	Input-related constants.
	</summary>
	*/
	public abstract class Input
	{
		protected Input () {}

		public static string Fire1
		{
			get
			{
				return "Fire1";
			}
		}

		/// <summary>
		/// Slide reuses Orientation.Vertical, so it yields "Vertical"; changing that constant
		/// changes this one too.
		/// </summary>
		public static string Slide
		{
			get
			{
				return Orientation.Vertical;
			}
		}

		public static string Jump
		{
			get
			{
				return "Jump";
			}
		}
	}

	/**
	<summary>
	Animation-related constants.
	</summary>
	*/
	public abstract class Animations
	{
		protected Animations () {}

		public abstract class Params
		{
			protected Params () {}

			public static string Initializing
			{
				get
				{
					return "Initializing";
				}
			}
			public static string IsInitialized
			{
				get
				{
					return "IsInitialized";
				}
			}
			public static string IsGrounded
			{
				get
				{
					return "IsGrounded";
				}
			}
			public static string IsInWater
			{
				get
				{
					return "IsInWater";
				}
			}
			public static string HorizontalSpeed
			{
				get
				{
					return "HorizontalSpeed";
				}
			}
			public static string VerticalSpeed
			{
				get
				{
					return "VerticalSpeed";
				}
			}
			public static string Slide
			{
				get
				{
					return "Slide";
				}
			}
			public static string Fire
			{
				get
				{
					return "Fire";
				}
			}

			public static string Health
			{
				get
				{
					return "Health";
				}
			}
			
			public static string IsFlyingOutOfScreen
			{
				get
				{
					return "IsFlyingOutOfScreen";
				}
			}

			/// <summary>
			/// TypeOfDeath pairs a parameter name with the integer codes held in Values.
			/// </summary>
			public abstract class TypeOfDeath
			{
				protected TypeOfDeath () {}

				public static string Name
				{
					get
					{
						return "TypeOfDeath";
					}
				}
				
				public abstract class Values
				{
					protected Values () {}
					
					/// <summary>
					/// None is -1, kept apart from Default's 0; Eat, Burn and Poison follow as 1, 2
					/// and 3.
					/// </summary>
					public static int None
					{
						get
						{
							return -1;
						}
					}
					
					public static int Default
					{
						get
						{
							return 0;
						}
					}
					
					public static int Eat
					{
						get
						{
							return 1;
						}
					}
					
					public static int Burn
					{
						get
						{
							return 2;
						}
					}
					
					public static int Poison
					{
						get
						{
							return 3;
						}
					}
				}
			}
		}

		/// <summary>
		/// Triggers.Eat is the string "Eat", separate from the int code TypeOfDeath.Values.Eat.
		/// </summary>
		public abstract class Triggers
		{
			protected Triggers () {}

			public static string Default
			{
				get
				{
					return "Default";
				}
			}

			public static string Show
			{
				get
				{
					return "Show";
				}
			}
			public static string Hide
			{
				get
				{
					return "Hide";
				}
			}

			public static string Enable
			{
				get
				{
					return "Enable";
				}
			}
			public static string Disable
			{
				get
				{
					return "Disable";
				}
			}

			public static string Reset
			{
				get
				{
					return "Reset";
				}
			}
			
			public static string Death
			{
				get
				{
					return "Death";
				}
			}

			public static string Eat
			{
				get
				{
					return "Eat";
				}
			}

			public static string Collect
			{
				get
				{
					return "Collect";
				}
			}

			public static string SteppedOn
			{
				get
				{
					return "SteppedOn";
				}
			}

			public static string Flames
			{
				get
				{
					return "Flames";
				}
			}
		}
	}
}
