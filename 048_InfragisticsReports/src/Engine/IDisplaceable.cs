using System.Windows;

namespace Infragistics.Reports.Engine
{
	internal interface IDisplaceable
	{
		/// <summary>
		/// Represents the definition coordinates of the renderable element.
		/// This rectangle represents the default positioning of the element, from the point of view of the model.
		/// </summary>
		Rect DefinitionRect { get; }

		/// <summary>
		/// Represents the instance coordinates of the renderable element.
		/// This rectangle represents the positioning of the element within its corresponding container.
		/// </summary>
		Rect InstanceRect { get; }
	}
}
