// Stand-in for StrangeIoC's context and context view (IoC framework plug-in), written from the project's calls.
using System.Collections.Generic;
using UnityEngine;

namespace strange.extensions.context.api
{
	// Names of the context's own injection bindings.
	public enum ContextKeys
	{
		CONTEXT_VIEW,
		CONTEXT_DISPATCHER
	}

	public enum ContextEvent
	{
		START
	}
}

namespace strange.extensions.context.impl
{
	using strange.extensions.command.api;
	using strange.extensions.command.impl;
	using strange.extensions.context.api;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.extensions.dispatcher.eventdispatcher.impl;
	using strange.extensions.injector.impl;
	using strange.extensions.mediation.api;
	using strange.extensions.mediation.impl;

	// The MonoBehaviour at the root of a context; the views below it register with its context.
	public class ContextView : MonoBehaviour
	{
		public MVCSContext context { get; set; }

		protected virtual void OnDestroy()
		{
			MVCSContext.live.RemoveAll(c => c.contextView == this);
		}
	}

	public class MVCSContext
	{
		// Every live context, oldest first.
		internal static readonly List<MVCSContext> live = new List<MVCSContext>();

		internal readonly MonoBehaviour contextView;
		internal readonly MediationBinder mediation;
		private readonly EventDispatcher dispatcher;
		private readonly CommandBinder commands;

		// Binds the core parts, then the game's bindings, then starts (ContextEvent.START).
		public MVCSContext(MonoBehaviour view)
		{
			contextView = view;
			live.Add(this);

			injectionBinder = new InjectionBinder();
			commands = new CommandBinder(injectionBinder);
			mediation = new MediationBinder(injectionBinder);
			dispatcher = new EventDispatcher();
			dispatcher.beforeListeners = commands.ReactTo;
			injectionBinder.Bind(typeof(GameObject), ContextKeys.CONTEXT_VIEW).To(view.gameObject);
			injectionBinder.Bind(typeof(IEventDispatcher), ContextKeys.CONTEXT_DISPATCHER).To(dispatcher);

			mapBindings();
			dispatcher.Dispatch(ContextEvent.START);
		}

		public InjectionBinder injectionBinder { get; private set; }
		public ICommandBinder commandBinder { get { return commands; } }
		public IMediationBinder mediationBinder { get { return mediation; } }

		protected virtual void mapBindings() {}

		internal static MVCSContext First
		{
			get { return live.Count > 0 ? live[0] : null; }
		}

		// The context whose context view is this object or one of its parents.
		internal static MVCSContext FindAbove(Transform transform)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				MVCSContext context = live.Find(c => c.contextView != null && c.contextView.gameObject == t.gameObject);
				if (context != null)
					return context;
			}
			return null;
		}
	}
}
