using System;
using System.ComponentModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// A named paper size (portrait width and height).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PaperSize
	{
		/// <summary>
		/// Name given to a size that matches no standard paper.
		/// </summary>
		public const string CustomName = "Custom";

		/// <summary>
		/// Two sizes closer than this many points in both width and height are the same paper.
		/// </summary>
		private const double TolerancePoints = 1.0;

		private static readonly PaperSize[] StandardSizes = new PaperSize[]
		{
			new PaperSize("Letter", new Measure(8.5, Unit.Inch), new Measure(11, Unit.Inch)),
			new PaperSize("Legal", new Measure(8.5, Unit.Inch), new Measure(14, Unit.Inch)),
			new PaperSize("Executive", new Measure(7.25, Unit.Inch), new Measure(10.5, Unit.Inch)),
			new PaperSize("Tabloid", new Measure(11, Unit.Inch), new Measure(17, Unit.Inch)),
			new PaperSize("A3", new Measure(297, Unit.Millimeter), new Measure(420, Unit.Millimeter)),
			new PaperSize("A4", new Measure(210, Unit.Millimeter), new Measure(297, Unit.Millimeter)),
			new PaperSize("A5", new Measure(148, Unit.Millimeter), new Measure(210, Unit.Millimeter)),
			new PaperSize("B4", new Measure(250, Unit.Millimeter), new Measure(353, Unit.Millimeter)),
			new PaperSize("B5", new Measure(176, Unit.Millimeter), new Measure(250, Unit.Millimeter)),
		};

		/// <summary>
		/// Initializes a new instance of the <see cref="PaperSize"/> class.
		/// </summary>
		public PaperSize()
			: this(CustomName, new Measure(0, Unit.Point), new Measure(0, Unit.Point))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PaperSize"/> class.
		/// </summary>
		public PaperSize(string name, Measure width, Measure height)
		{
			this.Name = name;
			this.Width = width;
			this.Height = height;
		}

		/// <summary>
		/// Gets or sets the paper's name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the paper width.
		/// </summary>
		public Measure Width { get; set; }

		/// <summary>
		/// Gets or sets the paper height.
		/// </summary>
		public Measure Height { get; set; }

		/// <summary>
		/// Returns the standard paper whose size matches the given width and height (in points),
		/// or a custom paper of that size. The result is a new object each time.
		/// </summary>
		public static PaperSize GetPaperSizeByDimensions(double width, double height)
		{
			foreach (PaperSize standard in StandardSizes)
			{
				if (Math.Abs(standard.Width.ConvertTo(Unit.Point).Value - width) <= TolerancePoints &&
					Math.Abs(standard.Height.ConvertTo(Unit.Point).Value - height) <= TolerancePoints)
				{
					return new PaperSize(standard.Name, standard.Width, standard.Height);
				}
			}

			return new PaperSize(CustomName, new Measure(width, Unit.Point), new Measure(height, Unit.Point));
		}

		/// <summary>
		/// Converts width and height to the given unit.
		/// </summary>
		public void ConvertMeasuresTo(Unit unit)
		{
			this.Width = this.Width.ConvertTo(unit);
			this.Height = this.Height.ConvertTo(unit);
		}

		/// <summary>
		/// Rounds width and height to the given number of decimals.
		/// </summary>
		public void RoundMeasuresTo(int decimals)
		{
			this.Width = this.Width.Round(decimals);
			this.Height = this.Height.Round(decimals);
		}

		/// <summary>
		/// Returns the paper's name.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}
}
