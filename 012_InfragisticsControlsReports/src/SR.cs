using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Infragistics.Controls.Reports
{
	/// <summary>
	/// The viewer's localized strings (Resources/strings.resx).
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager Resources = new ResourceManager("Infragistics.Controls.Reports.strings", typeof(SR).Assembly);

		/// <summary>
		/// Returns the string of that name for the current UI culture, or the name itself when there is none.
		/// </summary>
		internal static string GetString(string name)
		{
			return Resources.GetString(name, CultureInfo.CurrentUICulture) ?? name;
		}

		internal static string CannotPrintAndExportAtTheSameTime
		{
			get { return GetString("CannotPrintAndExportAtTheSameTime"); }
		}

		internal static string CannotRepaginateAndExportAtTheSameTime
		{
			get { return GetString("CannotRepaginateAndExportAtTheSameTime"); }
		}

		internal static string CannotRepaginateAndPrintAtTheSameTime
		{
			get { return GetString("CannotRepaginateAndPrintAtTheSameTime"); }
		}

		internal static string ExportAlreadyInProgressErrorMsg
		{
			get { return GetString("ExportAlreadyInProgressErrorMsg"); }
		}

		internal static string ExternalDataSourceNullErrorMsg(string targetDataSource)
		{
			return string.Format(CultureInfo.CurrentCulture, GetString("ExternalDataSourceNullErrorMsg"), targetDataSource);
		}

		internal static string ExternalDataSourceTargetNameNullErrorMsg
		{
			get { return GetString("ExternalDataSourceTargetNameNullErrorMsg"); }
		}

		internal static string ExternalDataSourceUnknownTypeErrorMsg(string typeName, string targetDataSource)
		{
			return string.Format(CultureInfo.CurrentCulture, GetString("ExternalDataSourceUnknownTypeErrorMsg"), typeName, targetDataSource);
		}

		internal static string GetFragmentsErrorMsg
		{
			get { return GetString("GetFragmentsErrorMsg"); }
		}

		internal static string GetPageRangeErrorMsg
		{
			get { return GetString("GetPageRangeErrorMsg"); }
		}

		internal static string InvalidEndpointErrorMsg
		{
			get { return GetString("InvalidEndpointErrorMsg"); }
		}

		internal static string InvalidPageRangeErrorMsg
		{
			get { return GetString("InvalidPageRangeErrorMsg"); }
		}

		internal static string InvalidPageSettingsErrorMsg
		{
			get { return GetString("InvalidPageSettingsErrorMsg"); }
		}

		internal static string PageSettingsConfirmationTitle
		{
			get { return GetString("PageSettingsConfirmationTitle"); }
		}

		internal static string PageSettingsPrinterPaperSizeConfirmationMsg
		{
			get { return GetString("PageSettingsPrinterPaperSizeConfirmationMsg"); }
		}

		internal static string ParameterBindingsDependencyErrorMsg(string parameterPath)
		{
			return string.Format(CultureInfo.CurrentCulture, GetString("ParameterBindingsDependencyErrorMsg"), parameterPath);
		}

		internal static string ParametersValidationBlankValue
		{
			get { return GetString("ParametersValidationBlankValue"); }
		}

		internal static string ParametersValidationInvalidDateTime
		{
			get { return GetString("ParametersValidationInvalidDateTime"); }
		}

		internal static string ParametersValidationInvalidFloat
		{
			get { return GetString("ParametersValidationInvalidFloat"); }
		}

		internal static string ParametersValidationInvalidInt
		{
			get { return GetString("ParametersValidationInvalidInt"); }
		}

		internal static string PrintInProgressErrorMsg
		{
			get { return GetString("PrintInProgressErrorMsg"); }
		}

		internal static string ReportHasNotFinishedLoadingErrorMsg
		{
			get { return GetString("ReportHasNotFinishedLoadingErrorMsg"); }
		}

		internal static string ReportProcessingNotStartedErrorMsg
		{
			get { return GetString("ReportProcessingNotStartedErrorMsg"); }
		}

		internal static string ServerConnectionErrorMsg
		{
			get { return GetString("ServerConnectionErrorMsg"); }
		}

		internal static string UnableToProcessResponseErrorMsg
		{
			get { return GetString("UnableToProcessResponseErrorMsg"); }
		}
	}

	/// <summary>
	/// A category whose text is read from the viewer's strings.
	/// </summary>
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category)
			: base(category)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	/// <summary>
	/// A description whose text is read from the viewer's strings.
	/// </summary>
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool _localized;

		public LocalizedDescriptionAttribute(string description)
			: base(description)
		{
		}

		public override string Description
		{
			get
			{
				if (!this._localized)
				{
					this._localized = true;
					this.DescriptionValue = SR.GetString(base.Description);
				}

				return base.Description;
			}
		}
	}
}
