// Stands in for the control library's shared contracts (core assembly): the clone-behaviour attribute that marks how a property is copied when its owner is cloned (Infragistics.Windows.Helpers; the DataPresenter's Field), and the property-change listener interfaces of the calculation adapters (Infragistics).
using System;

namespace Infragistics.Windows.Helpers
{
	/// <summary>How a property's value is copied when its owner is cloned.</summary>
	public enum CloneBehavior
	{
		/// <summary>The value is cloned too (when it can be).</summary>
		CloneObject,
		/// <summary>The clone shares the same instance.</summary>
		ShareInstance,
		/// <summary>The value is not copied.</summary>
		ResetToDefault
	}

	/// <summary>
	/// Sets the <see cref="CloneBehavior"/> of a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class CloneBehaviorAttribute : Attribute
	{
		public CloneBehaviorAttribute(CloneBehavior behavior)
		{
			this.Behavior = behavior;
		}

		public CloneBehavior Behavior { get; private set; }
	}
}

namespace Infragistics
{

	/// <summary>
	/// Receives change notifications of properties of objects it listens to.
	/// </summary>
	public interface IPropertyChangeListener
	{
		void OnPropertyValueChanged(object dataItem, string property, object extraInfo);
	}

	/// <summary>
	/// The typed change-listener contract that the DataPresenter's calculation adapter interface names; nothing calls it, so it has no members.
	/// </summary>
	public interface ITypedPropertyChangeListener<TItem, TProperty>
	{
	}
}
