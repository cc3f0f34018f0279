// Stand-in for the Unity engine's event system (UnityEngine.EventSystems): selection, input
// modules and submit events.
using System.Linq;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}

	public class BaseEventData
	{
		public GameObject selectedObject { get; set; }
	}

	public class EventSystem : MonoBehaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>
		/// Only stores the object here; Unity also sends deselect and select events.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		// Only the first supported input module on this object is processed, as in the engine.
		void Update()
		{
			BaseInputModule module = gameObject.components.OfType<BaseInputModule>().FirstOrDefault(m => m.enabled && m.IsModuleSupported());
			module?.Process();
		}
	}

	public abstract class BaseInputModule : MonoBehaviour
	{
		public virtual bool IsModuleSupported() { return true; }
		public abstract void Process();
		protected BaseEventData GetBaseEventData() { return new BaseEventData(); }
	}

	public class StandaloneInputModule : BaseInputModule
	{
		/// <summary>
		/// Does nothing in this stub, unlike Unity's, which reads navigation, submit and pointer
		/// input each frame.
		/// </summary>
		public override void Process() { }
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static EventFunction<ISubmitHandler> submitHandler = (handler, data) => handler.OnSubmit(data);

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null) return false;
			T[] handlers = target.components.OfType<T>().ToArray();
			foreach (T handler in handlers) functor(handler, eventData);
			return handlers.Length > 0;
		}
	}
}
