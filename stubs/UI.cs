// Stand-in for the Unity engine's UI (UnityEngine.UI) and UnityEvent (UnityEngine.Events).
// Nothing is drawn; a Button runs its onClick when it is submitted.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	public class Selectable : MonoBehaviour
	{
		public ColorBlock colors;
	}

	public class Button : Selectable, ISubmitHandler
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();

		// A disabled or hidden button does not respond.
		public void OnSubmit(BaseEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		public float value;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
}
