// Stand-in for StrangeIoC's injection binder and [Inject] attribute (IoC framework plug-in), written from the project's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

// Marks a property the context fills: by the property's type, or by type and name ([Inject(ContextKeys.CONTEXT_VIEW)]).
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
	public InjectAttribute() {}

	public InjectAttribute(object name)
	{
		this.name = name;
	}

	public object name { get; private set; }
}

namespace strange.extensions.injector.impl
{
	// What a type (and optional name) resolves to: a given value, or a class made on demand (once when singleton).
	public class InjectionBinding
	{
		internal readonly Type type;
		internal readonly object name;
		internal Type concrete;
		internal object value;
		internal bool hasValue;
		internal bool singleton;

		internal InjectionBinding(Type type, object name)
		{
			this.type = type;
			this.name = name;
		}

		public InjectionBinding To<T>()
		{
			concrete = typeof(T);
			value = null;
			hasValue = false;
			return this;
		}

		public InjectionBinding To(object value)
		{
			this.value = value;
			hasValue = true;
			return this;
		}

		public InjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}
	}

	public class InjectionBinder
	{
		private readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

		public InjectionBinding Bind<T>()
		{
			return Bind(typeof(T), null);
		}

		// Binding the same type and name again replaces the earlier binding.
		internal InjectionBinding Bind(Type type, object name)
		{
			bindings.RemoveAll(b => b.type == type && Equals(b.name, name));
			InjectionBinding binding = new InjectionBinding(type, name);
			bindings.Add(binding);
			return binding;
		}

		private InjectionBinding find(Type type, object name)
		{
			return bindings.Find(b => b.type == type && Equals(b.name, name));
		}

		internal object GetInstance(Type type, object name)
		{
			InjectionBinding binding = find(type, name);
			if (binding == null)
				throw new InvalidOperationException("No injection binding for " + type.FullName + (name != null ? " named " + name : ""));
			if (binding.hasValue)
				return binding.value;

			object instance = Activator.CreateInstance(binding.concrete ?? binding.type);
			if (binding.singleton)
			{
				// Kept before its own injection so that a cycle gets this same instance.
				binding.value = instance;
				binding.hasValue = true;
			}
			Inject(instance);
			return instance;
		}

		// Fills the target's [Inject] properties. A mediator's unnamed property that takes its view gets the view.
		internal void Inject(object target, object view = null)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				InjectAttribute inject = (InjectAttribute)Attribute.GetCustomAttribute(property, typeof(InjectAttribute), true);
				if (inject == null || !property.CanWrite)
					continue;
				bool takesView = view != null && inject.name == null && property.PropertyType.IsInstanceOfType(view)
					&& find(property.PropertyType, null) == null;
				property.SetValue(target, takesView ? view : GetInstance(property.PropertyType, inject.name));
			}
		}
	}
}
