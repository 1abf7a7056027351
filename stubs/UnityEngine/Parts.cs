// Stand-in for the Unity engine: the parts with no screen or speaker here. They keep their state
// for the code and the tests to read: animator parameters, what plays, particles, cameras, text
// measures; art and clips are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : MonoBehaviour
	{
		private Dictionary<string, object> Parameters = new Dictionary<string, object>();

		/// <summary>
		/// Every trigger set, in order.
		/// </summary>
		public List<string> Triggers = new List<string>();

		public float speed = 1f;

		public void SetTrigger(string Name) { Triggers.Add(Name); }
		public void SetBool(string Name, bool Value) { Parameters[Name] = Value; }
		public void SetFloat(string Name, float Value) { Parameters[Name] = Value; }
		public void SetInteger(string Name, int Value) { Parameters[Name] = Value; }
		public float GetFloat(string Name) { return Parameters.ContainsKey(Name) ? (float)Parameters[Name] : 0f; }
		public int GetInteger(string Name) { return Parameters.ContainsKey(Name) ? (int)Parameters[Name] : 0; }

		internal override void ResetCopy()
		{
			base.ResetCopy();
			Parameters = new Dictionary<string, object>(Parameters);
			Triggers = new List<string>(Triggers);
		}
	}

	public class AudioClip : Object
	{
		private float Length;

		public float length
		{
			get { return Length; }
		}

		public static AudioClip Create(string Name, int LengthSamples, int Channels, int Frequency, bool Stream)
		{
			AudioClip Clip = new AudioClip();
			Clip.name = Name;
			Clip.Length = (float)LengthSamples / Frequency;
			return Clip;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>
	/// A clip plays for its length in real time, unless it loops; pausing keeps its place.
	/// </summary>
	public class AudioSource : MonoBehaviour
	{
		private static List<AudioSource> OneShots = new List<AudioSource>();
		private bool Playing;
		private bool Paused;
		private float Started;
		private float PausedAt;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		public bool isPlaying
		{
			get
			{
				if (!Playing || Paused || null == clip)
				{
					return false;
				}
				// The end is worked out from the clip's length in real time, and pitch is ignored.
				// In Unity a higher pitch plays the clip faster, so it ends sooner.
				return loop || Time.realtimeSinceStartup - Started < clip.length;
			}
		}

		public void Play()
		{
			Playing = true;
			Paused = false;
			Started = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			Playing = false;
			Paused = false;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				Paused = true;
				PausedAt = Time.realtimeSinceStartup;
			}
		}

		public void UnPause()
		{
			if (Paused)
			{
				Paused = false;
				Started += Time.realtimeSinceStartup - PausedAt;
			}
		}

		public void PlayOneShot(AudioClip Clip, float VolumeScale = 1f)
		{
			// In this stub the clip plays on a new object at this source's position. Unity plays a
			// one-shot on this source itself.
			PlayClipAtPoint(Clip, transform.position, volume * VolumeScale);
		}

		/// <summary>
		/// Plays the clip on a new source at the point, which goes once the clip has ended.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip Clip, Vector3 Position, float Volume = 1f)
		{
			GameObject Holder = new GameObject("One shot audio");
			Holder.transform.position = Position;
			AudioSource Source = Holder.AddComponent<AudioSource>();
			Source.clip = Clip;
			Source.volume = Volume;
			Source.Play();
			OneShots.Add(Source);
		}

		internal static void EndOneShots()
		{
			foreach (AudioSource Source in OneShots.ToArray())
			{
				if (!Source.isPlaying)
				{
					OneShots.Remove(Source);
					Destroy(Source.gameObject);
				}
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && !Destroyed && gameObject.activeInHierarchy; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int Width, int Height)
		{
			width = Width;
			height = Height;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string Name)
		{
			name = Name;
		}
	}

	/// <summary>
	/// An orthographic camera looking at the screen's world rectangle around its position.
	/// </summary>
	public class Camera : MonoBehaviour
	{
		public float orthographicSize = 5f;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public static Camera main
		{
			get
			{
				foreach (Camera Candidate in FindObjectsOfType<Camera>())
				{
					if (Candidate.CompareTag("MainCamera"))
					{
						return Candidate;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 Point)
		{
			float UnitsPerPixel = orthographicSize * 2f / Screen.height;
			Vector3 Centre = transform.position;
			// The result keeps the given z. In Unity the given z is a distance in front of the
			// camera, so the world z is measured from the camera. Camera rotation is ignored here.
			return new Vector3(Centre.x + (Point.x - Screen.width / 2f) * UnitsPerPixel, Centre.y + (Point.y - Screen.height / 2f) * UnitsPerPixel, Point.z);
		}
	}

	public class ParticleSystem : Component
	{
		private bool Playing;

		public float time;

		public bool isPlaying
		{
			get { return Playing; }
		}

		public void Play() { Playing = true; }
		public void Stop() { Playing = false; }
		public void Pause() { Playing = false; }
		public void Clear() { time = 0f; }

		public void Simulate(float Seconds, bool WithChildren, bool Restart)
		{
			// Only the time changes here, and the playing state stays as it was. Unity's Simulate
			// leaves the system paused afterwards.
			time = Restart ? Seconds : time + Seconds;
		}
	}

	public class ParticleEmitter : Component
	{
		public int Emitted;

		public void Emit(int Count)
		{
			Emitted += Count;
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class GUIContent
	{
		public string text;
		public string tooltip;
		public Texture image;

		public GUIContent(string Text, string Tooltip)
		{
			text = Text;
			tooltip = Tooltip;
		}
	}

	/// <summary>
	/// Measures text plainly: each character is half the font size wide, each line 1.2 times it
	/// high.
	/// </summary>
	public class GUIStyle
	{
		public int fontSize = 12;

		public Vector2 CalcSize(GUIContent Content)
		{
			string[] Lines = (Content.text ?? string.Empty).Split('\n');
			int Longest = 0;
			foreach (string Line in Lines)
			{
				Longest = Math.Max(Longest, Line.Length);
			}
			float Width = Longest * fontSize * 0.5f;
			float Height = Lines.Length * fontSize * 1.2f;
			if (null != Content.image)
			{
				Width += Content.image.width;
				Height = Math.Max(Height, Content.image.height);
			}
			return new Vector2(Width, Height);
		}
	}
}
