// Stand-in for StrangeIoC's event dispatcher (IoC framework plug-in), written from the project's calls.
using System;
using System.Collections.Generic;

namespace strange.extensions.dispatcher.api
{
	// Sends an event key (an enum value or a string), with or without data.
	public interface IDispatcher
	{
		void Dispatch(object eventType);
		void Dispatch(object eventType, object data);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	using strange.extensions.dispatcher.api;

	public delegate void EventCallback(IEvent evt);
	public delegate void EmptyCallback();

	public interface IEvent
	{
		object type { get; }
		object data { get; }
	}

	public interface IEventDispatcher : IDispatcher
	{
		void AddListener(object eventType, EventCallback callback);
		void AddListener(object eventType, EmptyCallback callback);
		void RemoveListener(object eventType, EventCallback callback);
		void RemoveListener(object eventType, EmptyCallback callback);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	using strange.extensions.dispatcher.eventdispatcher.api;

	public class DispatchedEvent : IEvent
	{
		public DispatchedEvent(object type, object data)
		{
			this.type = type;
			this.data = data;
		}

		public object type { get; private set; }
		public object data { get; private set; }
	}

	public class EventDispatcher : IEventDispatcher
	{
		private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

		// Runs before the listeners of each event: on the context's dispatcher, its bound commands.
		internal Action<IEvent> beforeListeners;

		public void AddListener(object eventType, EventCallback callback) { add(eventType, callback); }
		public void AddListener(object eventType, EmptyCallback callback) { add(eventType, callback); }
		public void RemoveListener(object eventType, EventCallback callback) { remove(eventType, callback); }
		public void RemoveListener(object eventType, EmptyCallback callback) { remove(eventType, callback); }

		private void add(object eventType, Delegate callback)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(eventType, out list))
			{
				list = new List<Delegate>();
				listeners.Add(eventType, list);
			}
			if (!list.Contains(callback))
				list.Add(callback);
		}

		private void remove(object eventType, Delegate callback)
		{
			List<Delegate> list;
			if (listeners.TryGetValue(eventType, out list))
				list.Remove(callback);
		}

		public void Dispatch(object eventType)
		{
			Dispatch(eventType, null);
		}

		public void Dispatch(object eventType, object data)
		{
			IEvent evt = new DispatchedEvent(eventType, data);
			if (beforeListeners != null)
				beforeListeners(evt);

			List<Delegate> list;
			if (!listeners.TryGetValue(eventType, out list))
				return;
			// A listener may add or remove listeners: walk a copy, skipping those removed meanwhile.
			foreach (Delegate callback in list.ToArray())
			{
				if (!list.Contains(callback))
					continue;
				EventCallback withEvent = callback as EventCallback;
				if (withEvent != null)
					withEvent(evt);
				else
					((EmptyCallback)callback)();
			}
		}
	}
}
