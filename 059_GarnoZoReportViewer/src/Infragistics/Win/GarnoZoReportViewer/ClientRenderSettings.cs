using System;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Render settings for a report processed on the client.
	/// </summary>
	public class ClientRenderSettings : ViewerRenderSettingsBase
	{
		private readonly Infragistics.Controls.Reports.ClientRenderSettings _settings = new Infragistics.Controls.Reports.ClientRenderSettings();

		/// <summary>
		/// Gets or sets the Uri of the compiled report definition.
		/// </summary>
		public Uri DefinitionUri
		{
			get { return this._settings.DefinitionUri; }
			set { this._settings.DefinitionUri = value; }
		}

		/// <summary>
		/// Gets the data sources given to the report.
		/// </summary>
		public Infragistics.Controls.Reports.DataSourceCollection DataSources
		{
			get { return this._settings.DataSources; }
		}

		internal override Infragistics.Controls.Reports.ViewerRenderSettings ViewerRenderSettings
		{
			get { return this._settings; }
		}
	}
}
