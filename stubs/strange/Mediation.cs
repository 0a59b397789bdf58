// Stand-in for StrangeIoC's views, mediators and mediation binder (IoC framework plug-in), written from the project's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	using strange.extensions.mediation.impl;

	public interface IMediationBinder
	{
		IMediationBinding Bind<T>() where T : View;
	}

	public interface IMediationBinding
	{
		IMediationBinding To<T>() where T : Mediator;
	}
}

namespace strange.extensions.mediation.impl
{
	using strange.extensions.context.api;
	using strange.extensions.context.impl;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.extensions.dispatcher.eventdispatcher.impl;
	using strange.extensions.injector.impl;
	using strange.extensions.mediation.api;

	// A view registers with the context of the context view above it (at Awake if it is already in
	// place, else at Start), or at Start with the first live context; its mediators go when it is destroyed.
	public class View : MonoBehaviour
	{
		private MVCSContext registeredWith;
		internal readonly List<Mediator> mediators = new List<Mediator>();

		protected virtual void Awake()
		{
			register(MVCSContext.FindAbove(transform));
		}

		protected virtual void Start()
		{
			if (registeredWith == null)
				register(MVCSContext.FindAbove(transform) ?? MVCSContext.First);
		}

		protected virtual void OnDestroy()
		{
			if (registeredWith != null)
				registeredWith.mediation.Unregister(this);
			registeredWith = null;
		}

		private void register(MVCSContext context)
		{
			if (context == null)
				return;
			registeredWith = context;
			context.mediation.Register(this);
		}
	}

	// A view with its own dispatcher, which its mediator listens to.
	public class EventView : View
	{
		private IEventDispatcher ownDispatcher;

		public IEventDispatcher dispatcher
		{
			get
			{
				if (ownDispatcher == null)
					ownDispatcher = new EventDispatcher();
				return ownDispatcher;
			}
		}

		protected override void Awake()
		{
			ownDispatcher = new EventDispatcher();
			base.Awake();
		}
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister() {}

		public virtual void OnRemove() {}
	}

	public class EventMediator : Mediator
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }
	}

	public class MediationBinder : IMediationBinder
	{
		private class Binding : IMediationBinding
		{
			internal readonly List<Type> mediators = new List<Type>();

			public IMediationBinding To<T>() where T : Mediator
			{
				mediators.Add(typeof(T));
				return this;
			}
		}

		private readonly Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();
		private readonly InjectionBinder injector;

		internal MediationBinder(InjectionBinder injector)
		{
			this.injector = injector;
		}

		public IMediationBinding Bind<T>() where T : View
		{
			Binding binding;
			if (!bindings.TryGetValue(typeof(T), out binding))
			{
				binding = new Binding();
				bindings.Add(typeof(T), binding);
			}
			return binding;
		}

		// Adds the view's mediators to its object, injects them (the view included) and calls OnRegister.
		internal void Register(View view)
		{
			injector.Inject(view);
			Binding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
				return;
			foreach (Type type in binding.mediators)
			{
				Mediator mediator = (Mediator)view.gameObject.AddComponent(type);
				injector.Inject(mediator, view);
				view.mediators.Add(mediator);
				mediator.OnRegister();
			}
		}

		internal void Unregister(View view)
		{
			Mediator[] mediators = view.mediators.ToArray();
			view.mediators.Clear();
			foreach (Mediator mediator in mediators)
				mediator.OnRemove();
		}
	}
}
