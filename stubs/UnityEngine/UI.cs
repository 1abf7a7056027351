// Stand-in for the Unity engine's UI: buttons, texts, images and sliders keep their state; the host
// clicks a button by invoking its onClick. Pointer handlers are called by the host.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 Argument);

	public class UnityEvent
	{
		private List<UnityAction> Listeners = new List<UnityAction>();

		public void AddListener(UnityAction Listener) { Listeners.Add(Listener); }
		public void RemoveAllListeners() { Listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction Listener in Listeners.ToArray())
			{
				Listener();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private List<UnityAction<T0>> Listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> Listener) { Listeners.Add(Listener); }
		public void RemoveAllListeners() { Listeners.Clear(); }

		public void Invoke(T0 Argument)
		{
			foreach (UnityAction<T0> Listener in Listeners.ToArray())
			{
				Listener(Argument);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		private float Value;

		public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

		public float value
		{
			get { return Value; }
			set
			{
				// Any value is stored without clamping in this stub, unlike Unity's Slider, which
				// clamps to its minimum and maximum (0 to 1 by default).
				if (value != Value)
				{
					Value = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData EventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData EventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData EventData);
	}
}
