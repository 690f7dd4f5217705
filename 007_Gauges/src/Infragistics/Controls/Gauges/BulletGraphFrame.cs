using System.ComponentModel;
using System.Windows;


namespace Infragistics.Controls.Gauges
{
	//// Infragistics.Controls.Gauges.BulletGraphFrame
	/// <summary>
	/// Alternate implementations of Gauge types that have been overridden to provide extended functionality within the Infragistics WPF environment. The methods in this class should not be called directly.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class BulletGraphFrame : LinearGraphFrame
	{
		
		#region Constructor

		/// <summary>
		/// Class constructor.
		/// </summary>
		public BulletGraphFrame()
		{


			// Configure objects within the hierarchy with property values that are not 
			// the out-of-box defaults.
		
			this.ScaleFrame = new BulletGraphScaleFrame();

		}

		#endregion

		#region Overrides
		
		/// <summary>
		/// For internal and implementation use: Use this property to create an alternate LinearGraphScaleFrame to use for this frame state
		/// </summary>
		public override LinearGraphScaleFrame ScaleFrame { get; set; }

		#endregion
	}
}
