using System.Linq;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Calculates the size of <see cref="Label"/>.
    /// </summary>
    internal class LabelMeasurer : IReportItemMeasurer
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="LabelMeasurer"/> class with the label's definition and host instance.
        /// </summary>
        /// <param name="label">The <see cref="Instance.Label"/> that will be measured.</param>
        /// <param name="host">The <see cref="IControlMeasurerHost"/> host.</param>
        internal LabelMeasurer(Instance.Label label, IControlMeasurerHost host)
        {
            Label = label;
            Host = host;
        }

        #endregion //Constructor

        #region ControlMeasurerFactory

        /// <summary>
        /// The control measurer factory for label
        /// </summary>
        /// <param name="item"></param>
        /// <param name="host"></param>
        /// <returns></returns>
        [ControlMeasurerFactory(typeof(Instance.Label))]
        public static IReportItemMeasurer LabelMeasurerFactory(Infragistics.Reports.Instance.ReportItem item, IControlMeasurerHost host)
        {
            return new LabelMeasurer((Instance.Label)item, host);
        }

        #endregion

        #region Methods

        #region IReportItemMeasurer Implementation

        #region Methods.Public

        /// <summary>
        /// Measures the instance of <see cref="Instance.Label"/>.
        /// </summary>
        /// <returns><c>true</c> if any size is changed; otherwise - <c>false</c></returns>
        public bool MeasureAndRelayout()
        {
            // CanGrow is read from the related label, while sizes, padding and text come from the
            // instance.
            var label = Label.RelatedLabel;
            if (label.CanGrow)
            {
                // estimate the rendered text size (unconstrained size is not supported for the grow behaviour)
                double contentWidth = Label.WidthInPx - Label.Padding.Left.InPixels - Label.Padding.Right.InPixels
                    - Label.BorderThickness.Left.InPixels - Label.BorderThickness.Right.InPixels;

                // Content widths of one pixel or less are not measured. Example: 100px wide with
                // padding 5 and 5 and borders 1 and 1 leaves 88px.
                if (contentWidth > 1d)
                {
                    // A trailing newline gets one character appended so the empty last line it
                    // starts is counted in the height. Empty text is measured as it is.
                    string text = Label.Text.LastOrDefault() == '\n' ? Label.Text + '.' : Label.Text;

                    // The host measures the text wrapped at contentWidth.
                    double height = Host.GetHeight(text, Label.FormatSettings, contentWidth);

                    // add paddings
                    height += Label.Padding.Top.InPixels;
                    height += Label.Padding.Bottom.InPixels;
                    height += Label.BorderThickness.Top.InPixels;
                    height += Label.BorderThickness.Bottom.InPixels;

                    // Labels only grow. A smaller measured height leaves HeightInPx unchanged and
                    // returns false.
                    if (height > Label.HeightInPx)
                    {
                        Label.HeightInPx = height;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion //Methods.Public

        #endregion //IReportItemMeasurer Implementation

        #endregion //Methods

        #region Properties

        #region Properties.Private

        /// <summary>
        /// Gets or sets the definition.
        /// </summary>
        /// <value>The label.</value>
        private Instance.Label Label { get; set; }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <value>The host.</value>
        private IControlMeasurerHost Host { get; set; }
        #endregion //Properties.Private

        #region Properties.Public.Auto
        /// <summary>
        /// Gets or sets the measuring state.
        /// </summary>
        /// <value>The measuring.</value>
        public IDisplacementManager Displacer { get; set; }

        #endregion //Properties.Public.Auto

        #endregion //Properties
    }
}
