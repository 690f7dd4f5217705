/*
 * Adds three TreeLineRenderer adorners over a flat grid panel so the tree view gets connector
 * lines, but only when the view settings ask for visible lines and an adorner layer exists.
 * MeasureOverride creates the renderers lazily and sets up trackers on line visibility, indent per
 * level and the default field layout's column width version, each of which calls back to redraw
 * the lines. ArrangeOverride sizes the adorners to the panel and queues a redraw. ConnectorLinePen
 * follows the tree line pen resource unless the settings supply their own TreeLinePen.
 */
namespace Infragistics.Windows.DataPresenter
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Media;

	using Infragistics.Windows.Internal;
	using Infragistics.Windows.Helpers;
	using System.ComponentModel;
	using Infragistics.Shared;

    /// <summary>
    /// A <see cref="GridViewPanelFlat"/> that arranges the records of a <see cref="TreeView"/> and draws the tree lines between them.
    /// </summary>
    /// <seealso cref="TreeView"/>
	public sealed partial class TreeViewPanel : GridViewPanelFlat
	{
		#region Member Variables

		/// <summary>
		/// One renderer per TreeLineRenderer.Area value 0 to 2. It stays null until lines are
		/// visible and an adorner layer is found, and the coerce and invalidate code treat null as
		/// "no lines".
		/// </summary>
		private TreeLineRenderer[]			_lineRenderers;
		/// <summary>
		/// Each tracker calls OnLineSettingsChanged when its watched value changes, and setting a
		/// field to null drops that tracker.
		/// </summary>
		private PropertyValueTracker		_treeLineVisibilityTracker;
		private PropertyValueTracker		_indentPerLevelTracker;
		private PropertyValueTracker		_gridColumnWidthVersionTracker;

		#endregion //Member Variables	

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TreeViewPanel"/>
		/// </summary>
		public TreeViewPanel()
		{
		}

		#endregion //Constructor	
    
        #region Base class overrides

        #region ArrangeOverride

        /// <summary>
        /// Content arrangement.
        /// </summary>
        /// <param name="finalSize">The size that this element should use to arrange itself and its children.</param>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (_lineRenderers != null)
			{
				for (int i = 0; i < _lineRenderers.Length; i++)
				{
					TreeLineRenderer adorner = _lineRenderers[i];
					if (adorner != null)
						adorner.Arrange(new Rect(finalSize));
				}

				// The redraw is queued on the dispatcher rather than run inline, so it happens
				// after this arrange pass has finished.
				base.Dispatcher.BeginInvoke((Action) delegate
				{
					this.InvalidateLines();
				});
			}

			return base.ArrangeOverride(finalSize);
		}

        #endregion //ArrangeOverride	
		
		#region CreateDefaultViewSettings

		/// <summary>
		/// Creates and returns a new default settings object (applicable for this panel)
		/// </summary>
		/// <returns>A new instance of a default settings object</returns>
		internal override GridViewSettingsBase CreateDefaultViewSettings()
		{
			return new TreeViewSettings();
		}

		#endregion //CreateDefaultViewSettings	
        
		#region DoesRecordHaveHeaderAndChildrenBeforeIt

		internal override bool DoesRecordHaveHeaderAndChildrenBeforeIt(Record record, HeaderPlacement headerPlacement, int? visibleIndex)
		{
			// Returns false for any record, header placement and visible index.
			return false;
		}
        
		#endregion //DoesRecordHaveHeaderAndChildrenBeforeIt	
        
		#region GetRecordIndent

		internal override double GetRecordIndent(Record record)
		{
			// Every record gets an indent of zero, whatever its depth.
			return 0;
		}

		#endregion //GetRecordIndent
        
		#region HeightInfiniteContainersResolved

		internal override double HeightInfiniteContainersResolved
		{
			// Containers get unbounded height.
			get { return double.PositiveInfinity; }
		}

		#endregion //HeightInfiniteContainersResolved	

		#region MeasureOverride

		/// <summary>
		/// Content measurement, returns required space to precisely display content.
		/// </summary>
		/// <param name="availableSize">The available size that this object can give to child objects. Infinity can be specified as a value to indicatethat the object will size to whatever content is available.</param>
		protected override Size MeasureOverride(Size availableSize)
		{
			// The base measure runs first so its desired size can be passed to the adorners below.
			Size desired = base.MeasureOverride(availableSize);

			// Once the renderers exist this whole setup block is skipped on later measures.
			if (_lineRenderers == null)
			{
				TreeViewSettings settings = this.ViewSettings as TreeViewSettings;
				if (settings != null)
				{
					// Created before the visibility check, so it exists even when lines are
					// hidden.
					if (_treeLineVisibilityTracker == null)
						_treeLineVisibilityTracker = new PropertyValueTracker(this, "ViewSettings.TreeLineVisibility", new PropertyValueTracker.PropertyValueChangedHandler(OnLineSettingsChanged), true);

					if (Visibility.Visible == settings.TreeLineVisibility)
					{
						// When no adorner layer is available nothing is created, and the next
						// measure tries again.
						AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
						if (layer != null)
						{
							// A loop index i of 0, 1 and 2 is cast to an Area, giving one renderer
							// for each area.
							this._lineRenderers = new TreeLineRenderer[3];
							for(int i = 0; i < 3; i++)
							{
								TreeLineRenderer.Area area = (TreeLineRenderer.Area) i;
								TreeLineRenderer newRenderer = new TreeLineRenderer(this, this.DataPresenter, area,
									delegate { return this.ViewSettings;},
									delegate { return this.ConnectorLinePen;},
									delegate { return 0;});
								
								// render over connector lines
								layer.Add(newRenderer);

								_lineRenderers[i] = newRenderer;
							}

							// Binds the pen to the resource key, and the coerce below can replace
							// it with the settings' own pen.
							this.SetResourceReference(TreeViewPanel.ConnectorLinePenProperty, DataPresenterBrushKeys.TreeLinePen);

							if (_indentPerLevelTracker == null)
								_indentPerLevelTracker = new PropertyValueTracker(this, "ViewSettings.IndentPerLevel", new PropertyValueTracker.PropertyValueChangedHandler(OnLineSettingsChanged), true);

							FieldLayout defaultFieldLayout = this.DataPresenter != null ? this.DataPresenter.DefaultFieldLayout : null;
							if (defaultFieldLayout != null)
							{
								// The tracker is rebuilt only when the default field layout
								// differs from the one stored in its Tag.
								if (null == _gridColumnWidthVersionTracker || _gridColumnWidthVersionTracker.Tag != defaultFieldLayout)
								{
									_gridColumnWidthVersionTracker = new PropertyValueTracker(defaultFieldLayout, FieldLayout.GridColumnWidthVersionProperty, new PropertyValueTracker.PropertyValueChangedHandler(OnLineSettingsChanged), true);
									_gridColumnWidthVersionTracker.Tag = defaultFieldLayout;
								}
							}
							else
								_gridColumnWidthVersionTracker = null;

							// Runs after _lineRenderers is assigned, because
							// CoerceConnectorLinePen substitutes the settings pen only when
							// renderers exist.
							this.CoerceValue(TreeViewPanel.ConnectorLinePenProperty);
						}
					}
					else
					{
						_indentPerLevelTracker = null;
						_gridColumnWidthVersionTracker = null;
					}
				}
			}

			// The adorners are measured with the panel's own desired size.
			if (_lineRenderers != null)
			{
				for (int i = 0; i < _lineRenderers.Length; i++)
				{
					TreeLineRenderer adorner = _lineRenderers[i];
					if (adorner != null)
						adorner.Measure(desired);
				}
			}
			else
			{
				// Without renderers, both the visibility and indent trackers are released.
				_treeLineVisibilityTracker = null;
				_indentPerLevelTracker = null;
			}


			return desired;
		}

		#endregion //MeasureOverride	

		#region OnViewSettingsPropertyChanged

		internal override void OnViewSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnViewSettingsPropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case "TreeLinePen":
					// Re-coercing pushes a new TreeLinePen into ConnectorLinePen, and that change
					// in turn redraws the lines.
					this.CoerceValue(TreeViewPanel.ConnectorLinePenProperty);		
					break;
            }
		}

		#endregion //OnViewSettingsPropertyChanged

		#region WidthInfiniteContainersResolved

		internal override double WidthInfiniteContainersResolved
		{
			get { return double.PositiveInfinity; }
		}

		#endregion //WidthInfiniteContainersResolved	
        
        #endregion // Base class overrides	
    
		#region ConnectorLinePen

		internal static readonly DependencyProperty ConnectorLinePenProperty = DependencyProperty.Register("ConnectorLinePen", typeof(Pen), typeof(TreeViewPanel),
			new FrameworkPropertyMetadata(
				null, 
				FrameworkPropertyMetadataOptions.None, 
				new PropertyChangedCallback(OnConnectorLinePenChanged),
				new CoerceValueCallback(CoerceConnectorLinePen)));

		internal Pen ConnectorLinePen
		{
			get
			{
				return (Pen)base.GetValue(ConnectorLinePenProperty);
			}
			set
			{
				base.SetValue(ConnectorLinePenProperty, value);
			}
		}

		/// <summary>
		/// The settings pen wins only when renderers exist and TreeLinePen is non-null; otherwise
		/// the incoming value, such as the resource pen, is kept. For example, with lines shown and
		/// TreeLinePen null, the resource pen is returned unchanged.
		/// </summary>
		private static object CoerceConnectorLinePen(DependencyObject target, object value)
		{
			TreeViewPanel panel = target as TreeViewPanel;

			if (panel._lineRenderers != null)
			{
				TreeViewSettings settings = panel.ViewSettings as TreeViewSettings;
				if (settings != null)
				{
					Pen pen = settings.TreeLinePen;

					if (pen != null)
						return pen;
				}
			}

			return value;
		}

		private static void OnConnectorLinePenChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TreeViewPanel panel = target as TreeViewPanel;

			// Any change to the effective pen redraws all renderers.
			panel.InvalidateLines();
		}

		#endregion //ConnectorLinePen	

		#region Methods

		#region Private Methods

		/// <summary>
		/// Asks each renderer to redraw and does nothing while no renderers exist.
		/// </summary>
		internal void InvalidateLines()
		{
			if (_lineRenderers != null)
			{
				for (int i = 0; i < _lineRenderers.Length; i++)
				{
					TreeLineRenderer adorner = _lineRenderers[i];
					if (adorner != null)
						adorner.InvalidateVisual();
				}
			}
		}

		private void OnLineSettingsChanged()
		{
			this.InvalidateLines();
		}

		#endregion Private Methods

		#endregion //Methods
    }
}
