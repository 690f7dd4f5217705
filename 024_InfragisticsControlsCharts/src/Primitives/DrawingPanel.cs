using System.Windows.Controls;
using System.Windows;

namespace Infragistics.Controls.Charts.Primitives
{
	/// <summary>
	/// A Canvas used as a drawing surface.
	/// </summary>
	public class DrawingPanel : Canvas
	{
        #region Constructors
		/// <summary>
		/// Adds no behaviour to Canvas.
		/// </summary>
		public DrawingPanel() : base()
		{
		}
        #endregion //Constructors        
	}
}
