namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// A report parameter value given to the viewer.
	/// </summary>
	public class Parameter
	{
		/// <summary>
		/// Created once, so every read of ViewerParameter returns the same object and removal from
		/// the viewer's collection finds it.
		/// </summary>
		private readonly Infragistics.Controls.Reports.ReportParameter _viewerParameter = new Infragistics.Controls.Reports.ReportParameter();

		/// <summary>
		/// Gets or sets the name of the report parameter.
		/// </summary>
		public string ParameterName
		{
			get { return this._viewerParameter.ParameterName; }
			set { this._viewerParameter.ParameterName = value; }
		}

		/// <summary>
		/// Gets or sets the parameter's value.
		/// </summary>
		public object ParameterValue
		{
			get { return this._viewerParameter.ParameterValue; }
			set { this._viewerParameter.ParameterValue = value; }
		}

		/// <summary>
		/// Gets the viewer's parameter object behind this parameter.
		/// </summary>
		internal Infragistics.Controls.Reports.ReportParameter ViewerParameter
		{
			get { return this._viewerParameter; }
		}
	}
}
