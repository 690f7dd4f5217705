/*
 * Holds the scroll offset, extent and viewport extent used for fixed fields, and turns them into
 * cached translate transforms whose X or Y is bound to those values, so anything using a transform
 * moves as the three properties change. Panels register through AddPanel and RemovePanel.
 * GetScrollableViewportExtent drops null panels and panels in a window other than the
 * FixedAreaElement's, then returns the smallest of ViewportExtent and the scrollable viewports the
 * remaining panels report.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Infragistics.Windows.DataPresenter
{
	#region FixedFieldInfo

	internal class FixedFieldInfo : DependencyObject
	{

		#region Constructors

		public FixedFieldInfo( ) { }

		#endregion // Constructors

		#region Extent

		/// <summary>
		/// Identifies the <see cref="Extent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ExtentProperty = DependencyProperty.Register( "Extent", typeof( double ), typeof( FixedFieldInfo ),
			new FrameworkPropertyMetadata( (double)0d ) );

		[Bindable( true )]
		public double Extent
		{
			get
			{
				return (double)this.GetValue( FixedFieldInfo.ExtentProperty );
			}
			set
			{				
				this.SetValue( FixedFieldInfo.ExtentProperty, value );
			}
		}

		#endregion // Extent

		#region FixedAreaElement

		/// <summary>
		/// Used only to find the window that registered panels are checked against in
		/// GetScrollableViewportExtent; while it is null, panels are neither pruned nor consulted.
		/// </summary>
		private FrameworkElement _fixedAreaElement;
		public FrameworkElement FixedAreaElement
		{
			get
			{
				return _fixedAreaElement;
			}
			set
			{
				_fixedAreaElement = value;
			}
		}

		#endregion // FixedAreaElement

		#region Offset

		/// <summary>
		/// Identifies the <see cref="Offset"/> dependency property
		/// </summary>
		public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register( "Offset", typeof( double ), typeof( FixedFieldInfo ),
			new FrameworkPropertyMetadata( (double)0d ) );

		[Bindable( true )]
		public double Offset
		{
			get
			{
				return (double)this.GetValue( FixedFieldInfo.OffsetProperty );
			}
			set
			{				
				this.SetValue( FixedFieldInfo.OffsetProperty, value );
			}
		}

		#endregion // Offset

		#region ViewportExtent

		/// <summary>
		/// Identifies the <see cref="ViewportExtent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewportExtentProperty = DependencyProperty.Register( "ViewportExtent", typeof( double ), typeof( FixedFieldInfo ),
			new FrameworkPropertyMetadata( (double)0d ) );

		[Bindable( true )]
		public double ViewportExtent
		{
			get
			{
				return (double)this.GetValue( FixedFieldInfo.ViewportExtentProperty );
			}
			set
			{				
				this.SetValue( FixedFieldInfo.ViewportExtentProperty, value );
			}
		}

		#endregion // ViewportExtent

		#region Transforms

		/// <summary>
		/// Created lazily with six slots, two per location value: even slots hold horizontal (X)
		/// transforms and odd slots hold vertical (Y) ones.
		/// </summary>
		private TranslateTransform[] _transforms;

		internal Transform GetTransform( FixedFieldLocation fixedLocation, bool isFixedAreaVertical )
		{
			if ( null == _transforms )
				_transforms = new TranslateTransform[6];

			// Example: location value 1 with a vertical fixed area gives index 1*2+1 = 3; a
			// location value above 2 would fall outside the six slots.
			int index = (int)fixedLocation * 2;
			if ( isFixedAreaVertical )
				index++;

			// Each transform is built once per combination and then reused. Because its X or Y
			// stays bound to this object, later changes to Offset, ViewportExtent or Extent reach
			// every element that shares it.
			if ( null == _transforms[index] )
				_transforms[index] = this.CreateTransform( fixedLocation, isFixedAreaVertical );

			return _transforms[index];
		}

		private TranslateTransform CreateTransform( FixedFieldLocation fixedLocation, bool isVertical )
		{
			TranslateTransform newTransform = new TranslateTransform( );

			BindingBase binding;

			// The far-edge position depends on all three values, which reach FixedFarConverter in
			// the order Offset, ViewportExtent, Extent.
			if ( FixedFieldLocation.FixedToFarEdge == fixedLocation )
			{
				MultiBinding multiBindingObj = new MultiBinding();

				multiBindingObj.Bindings.Add( Utilities.CreateBindingObject( OffsetProperty, BindingMode.OneWay, this ) );
				multiBindingObj.Bindings.Add( Utilities.CreateBindingObject( FixedFieldInfo.ViewportExtentProperty, BindingMode.OneWay, this ) );
				multiBindingObj.Bindings.Add( Utilities.CreateBindingObject( ExtentProperty, BindingMode.OneWay, this ) );

				multiBindingObj.Converter = FixedFarConverter.Instance;

				binding = multiBindingObj;
			}
			else
			{
				Binding bindingObj = Utilities.CreateBindingObject( OffsetProperty, BindingMode.OneWay, this );
				// Near-edge transforms pass Offset through NegateConverter; any other location
				// binds Offset with no converter.
				if ( FixedFieldLocation.FixedToNearEdge == fixedLocation )
					bindingObj.Converter = NegateConverter.Instance;

				binding = bindingObj;
			}

			// Vertical fixed areas move along Y and horizontal ones along X.
			DependencyProperty dep = isVertical ? TranslateTransform.YProperty : TranslateTransform.XProperty;
			BindingOperations.SetBinding( newTransform, dep, binding );
			
			return newTransform;
		}

		#endregion // Transforms

		#region Panels

		private Infragistics.Collections.WeakList<VirtualizingDataRecordCellPanel> _cellPanels;
		internal void AddPanel( VirtualizingDataRecordCellPanel panel )
		{
			if ( null == _cellPanels )
				_cellPanels = new Infragistics.Collections.WeakList<VirtualizingDataRecordCellPanel>();

			_cellPanels.Add( panel );
		}

		internal void RemovePanel( VirtualizingDataRecordCellPanel panel )
		{
			if ( null != _cellPanels )
				_cellPanels.Remove( panel );
		}

		/// <summary>
		/// With no registered panels or no FixedAreaElement, ViewportExtent is returned unchanged.
		/// Example: ViewportExtent 500 with panels reporting 480 and 520 gives 480.
		/// </summary>
		internal double GetScrollableViewportExtent(  )
		{
			double result = this.ViewportExtent;
			// Every panel is asked with the original ViewportExtent, not with the running minimum.
			double paddedPanelExtent = result;

			// Make sure that the panel that is hosting the fixed area element belong to the same window as the fixed area element.
			// 
			FrameworkElement fixedAreaElement = this.FixedAreaElement;

			if ( null != _cellPanels && null != fixedAreaElement )
			{
				Window fixedAreaElementWindow = Window.GetWindow( fixedAreaElement );

				// Walks backward so that RemoveAt does not shift entries that are still to be
				// visited.
				for ( int i = _cellPanels.Count - 1; i >= 0; i-- )
				{
					VirtualizingDataRecordCellPanel panel = _cellPanels[i];

					// Make sure that the panel that is hosting the fixed area element is in the same window.
					// 
					if ( null == panel || fixedAreaElementWindow != Window.GetWindow( panel ) )
						_cellPanels.RemoveAt( i );
					else
					{
						result = System.Math.Min( result, panel.GetScrollableViewport( paddedPanelExtent, true ) );
					}
				}
			}

			return result;
		}

		#endregion // Panels
	}

	#endregion  // FixedFieldInfo
}
