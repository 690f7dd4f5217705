using System;
using System.Windows;

namespace Infragistics.Models.Presentation
{
	/// <summary>
	/// Settings used when rendering a <see cref="DataObject"/> to WPF visual elements.
	/// </summary>
	public class RenderSettings
	{
		/// <summary>
		/// Gets/sets whether to store mapping between <see cref="DataObject"/> and <see cref="UIElement"/>.
		/// The mappings are available through the <see cref="RenderedObject.FindObjects(System.Windows.Input.MouseEventArgs)"/>,
		/// <see cref="RenderedObject.FindTopmostObject(System.Windows.Input.MouseEventArgs)"/>,
		/// <see cref="RenderedObject.ToUIElement(DataObject)"/> and <see cref="RenderedObject.ToDataObject(UIElement)"/>
		/// methods.
		/// </summary>
		/// <value><c>true</c> if the mappings should be stored and can be queried through the above mentioned methods. Default is <c>false</c></value>
		public bool StoreMappings { get; set; }

		/// <summary>
		/// Gets/sets whether the rendering should continue if a <see cref="FrameworkElement"/> has been encountered but there is
		/// no <see cref="FrameworkElement"/> descendant.
		/// </summary>
		/// <value><c>true</c> if rendering should continue without a <see cref="FrameworkElement"/> UI rendering</value>
		public bool NonUI { get; set; }

		/// <summary>
		/// Gets/sets an <see cref="EventHandler{RenderedObjectEventArgs}"/> which is invoked when an element is added to the visual tree.
		/// </summary>
		public EventHandler<RenderedObjectEventArgs> OnChildAdded { get; set; }

		/// <summary>
		/// Gets/sets an <see cref="EventHandler{RenderedObjectEventArgs}"/> which is invoked when an element is removed from the visual tree.
		/// </summary>
		public EventHandler<RenderedObjectEventArgs> OnChildRemoved { get; set; }
	}
}
