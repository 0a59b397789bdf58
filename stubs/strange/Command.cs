// Stand-in for StrangeIoC's command binder and commands (IoC framework plug-in), written from the project's calls.
using System;
using System.Collections.Generic;

namespace strange.extensions.command.api
{
	using strange.extensions.command.impl;

	public interface ICommandBinder
	{
		ICommandBinding Bind(object eventType);
	}

	public interface ICommandBinding
	{
		ICommandBinding To<T>() where T : Command, new();
		ICommandBinding Once();
	}
}

namespace strange.extensions.command.impl
{
	using strange.extensions.command.api;
	using strange.extensions.context.api;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.extensions.injector.impl;

	public abstract class Command
	{
		internal CommandBinder binder;

		public abstract void Execute();

		// Keeps the command alive after Execute, until Release (it waits for a callback).
		public void Retain()
		{
			binder.retained.Add(this);
		}

		public void Release()
		{
			binder.retained.Remove(this);
		}
	}

	public abstract class EventCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		// The event that triggered the command.
		public IEvent evt { get; internal set; }
	}

	public class CommandBinder : ICommandBinder
	{
		private class Binding : ICommandBinding
		{
			internal readonly List<Type> commands = new List<Type>();
			internal bool once;

			public ICommandBinding To<T>() where T : Command, new()
			{
				commands.Add(typeof(T));
				return this;
			}

			public ICommandBinding Once()
			{
				once = true;
				return this;
			}
		}

		private readonly Dictionary<object, Binding> bindings = new Dictionary<object, Binding>();
		private readonly InjectionBinder injector;
		internal readonly HashSet<Command> retained = new HashSet<Command>();

		internal CommandBinder(InjectionBinder injector)
		{
			this.injector = injector;
		}

		public ICommandBinding Bind(object eventType)
		{
			Binding binding;
			if (!bindings.TryGetValue(eventType, out binding))
			{
				binding = new Binding();
				bindings.Add(eventType, binding);
			}
			return binding;
		}

		// Runs a new, injected instance of each command bound to the event.
		internal void ReactTo(IEvent evt)
		{
			Binding binding;
			if (!bindings.TryGetValue(evt.type, out binding))
				return;
			if (binding.once)
				bindings.Remove(evt.type);

			foreach (Type type in binding.commands.ToArray())
			{
				Command command = (Command)Activator.CreateInstance(type);
				command.binder = this;
				EventCommand eventCommand = command as EventCommand;
				if (eventCommand != null)
					eventCommand.evt = evt;
				injector.Inject(command);
				command.Execute();
			}
		}
	}
}
