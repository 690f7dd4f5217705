#define CODE_ANALYSIS

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Strongly typed access to the localized engine messages.
	/// </summary>
	[DebuggerNonUserCode]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	[GeneratedCode("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
	public class SR
	{
		#region Fields
		private static ResourceManager _resourceManager;
		private static object _internalSyncObject;
		private static CultureInfo _resourceCulture;
		#endregion  // Fields

		#region Constructor
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public SR()
		{
		}
		#endregion  // Constructor

		#region Infrastructure
		public static object InternalSyncObject
		{
			get
			{
				if (ReferenceEquals(_internalSyncObject, null))
					Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);

				return _internalSyncObject;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(_resourceManager, null))
				{
					lock (InternalSyncObject)
					{
						if (ReferenceEquals(_resourceManager, null))
							Interlocked.Exchange(ref _resourceManager, new ResourceManager("Infragistics.Reports.Engine.SR", typeof(SR).Assembly));
					}
				}

				return _resourceManager;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return _resourceCulture; }
			set { _resourceCulture = value; }
		}

		private static string GetResource(string name)
		{
			return ResourceManager.GetString(name, _resourceCulture);
		}

		private static string FormatResource(string name, params object[] args)
		{
			return string.Format(_resourceCulture, GetResource(name), args);
		}
		#endregion  // Infrastructure

		#region Messages
		public static string BadSplittedSequence { get { return GetResource(ResourceNames.BadSplittedSequence); } }
		public static string CancelErrorMsg { get { return GetResource(ResourceNames.CancelErrorMsg); } }
		public static string CannotChangePropertyErrorMsg { get { return GetResource(ResourceNames.CannotChangePropertyErrorMsg); } }
		public static string CannotCreateRecordsCollectionErrorMsg { get { return GetResource(ResourceNames.CannotCreateRecordsCollectionErrorMsg); } }
		public static string CannotPrintAndExportAtTheSameTime { get { return GetResource(ResourceNames.CannotPrintAndExportAtTheSameTime); } }
		public static string CannotRepaginateAndExportAtTheSameTime { get { return GetResource(ResourceNames.CannotRepaginateAndExportAtTheSameTime); } }
		public static string CannotRepaginateAndPrintAtTheSameTime { get { return GetResource(ResourceNames.CannotRepaginateAndPrintAtTheSameTime); } }
		public static string CannotRestartUnfinishedProccessingcursor { get { return GetResource(ResourceNames.CannotRestartUnfinishedProccessingcursor); } }
		public static string ChartProcessingErrorMsg { get { return GetResource(ResourceNames.ChartProcessingErrorMsg); } }
		public static string CustomReportItemProcessingErrorMsg { get { return GetResource(ResourceNames.CustomReportItemProcessingErrorMsg); } }
		public static string DataCursorNoMoreItemsMsg { get { return GetResource(ResourceNames.DataCursorNoMoreItemsMsg); } }
		public static string DataCursorNotOpenedMsg { get { return GetResource(ResourceNames.DataCursorNotOpenedMsg); } }
		public static string DataSourceNotFoundErrorMsg { get { return GetResource(ResourceNames.DataSourceNotFoundErrorMsg); } }
		public static string DuplicateParametersErrorMsg { get { return GetResource(ResourceNames.DuplicateParametersErrorMsg); } }
		public static string EmptyExportFormatErrorMsg { get { return GetResource(ResourceNames.EmptyExportFormatErrorMsg); } }
		public static string ErrorParsingExpressionErrorMsg { get { return GetResource(ResourceNames.ErrorParsingExpressionErrorMsg); } }
		public static string ExportAlreadyInProgressErrorMsg { get { return GetResource(ResourceNames.ExportAlreadyInProgressErrorMsg); } }
		public static string ExportComponentErrorMsg { get { return GetResource(ResourceNames.ExportComponentErrorMsg); } }
		public static string ExporterErrorMsg { get { return GetResource(ResourceNames.ExporterErrorMsg); } }
		public static string ExportingReportErrorMsg { get { return GetResource(ResourceNames.ExportingReportErrorMsg); } }
		public static string GetPageCountErrorMsg { get { return GetResource(ResourceNames.GetPageCountErrorMsg); } }
		public static string GetPageErrorMsg { get { return GetResource(ResourceNames.GetPageErrorMsg); } }
		public static string GetPageRangeErrorMsg { get { return GetResource(ResourceNames.GetPageRangeErrorMsg); } }
		public static string ImageProcessingErrorMsg { get { return GetResource(ResourceNames.ImageProcessingErrorMsg); } }
		public static string InitializePlannerErrorMsg { get { return GetResource(ResourceNames.InitializePlannerErrorMsg); } }
		public static string InvalidDataSourceNamesErrorMsg { get { return GetResource(ResourceNames.InvalidDataSourceNamesErrorMsg); } }
		public static string InvalidDataStoreLoaderTypeErrorMsg { get { return GetResource(ResourceNames.InvalidDataStoreLoaderTypeErrorMsg); } }
		public static string InvalidExportFormatErrorMsg { get { return GetResource(ResourceNames.InvalidExportFormatErrorMsg); } }
		public static string InvalidExportFormatErrorSlMsg { get { return GetResource(ResourceNames.InvalidExportFormatErrorSlMsg); } }
		public static string InvalidFieldNameErrorMsg { get { return GetResource(ResourceNames.InvalidFieldNameErrorMsg); } }
		public static string InvalidPageBreakErrorMsg { get { return GetResource(ResourceNames.InvalidPageBreakErrorMsg); } }
		public static string InvalidPageRangeErrorMsg { get { return GetResource(ResourceNames.InvalidPageRangeErrorMsg); } }
		public static string InvalidPaginationStateErrorMsg { get { return GetResource(ResourceNames.InvalidPaginationStateErrorMsg); } }
		public static string InvalidProcessingCursorLocation { get { return GetResource(ResourceNames.InvalidProcessingCursorLocation); } }
		public static string InvalidResourceFormatErrorMsg { get { return GetResource(ResourceNames.InvalidResourceFormatErrorMsg); } }
		public static string LabelProcessingErrorMsg { get { return GetResource(ResourceNames.LabelProcessingErrorMsg); } }
		public static string MissingDataSourceErrorMsg { get { return GetResource(ResourceNames.MissingDataSourceErrorMsg); } }
		public static string NoDataRegionItemsCannotRequestCursorErrorMsg { get { return GetResource(ResourceNames.NoDataRegionItemsCannotRequestCursorErrorMsg); } }
		public static string NotEnoughSpaceForContentErrorMsg { get { return GetResource(ResourceNames.NotEnoughSpaceForContentErrorMsg); } }
		public static string ProcessingReportErrorMsg { get { return GetResource(ResourceNames.ProcessingReportErrorMsg); } }
		public static string RecordsListErrorMsg { get { return GetResource(ResourceNames.RecordsListErrorMsg); } }
		public static string ReportDataErrorErrorMsg { get { return GetResource(ResourceNames.ReportDataErrorErrorMsg); } }
		public static string ReportDataManagerErrorMsg { get { return GetResource(ResourceNames.ReportDataManagerErrorMsg); } }
		public static string ReportProcessingUnknownErrorErrorMsg { get { return GetResource(ResourceNames.ReportProcessingUnknownErrorErrorMsg); } }
		public static string RIAServicesConnectionTimeOutErrorMsg { get { return GetResource(ResourceNames.RIAServicesConnectionTimeOutErrorMsg); } }
		public static string RIAServicesGeneralErrorErrorMsg { get { return GetResource(ResourceNames.RIAServicesGeneralErrorErrorMsg); } }
		public static string ScenarioNotImplementedErrorMsg { get { return GetResource(ResourceNames.ScenarioNotImplementedErrorMsg); } }
		public static string SeeOverridesErrorMsg { get { return GetResource(ResourceNames.SeeOverridesErrorMsg); } }
		public static string TableProcessingErrorMsg { get { return GetResource(ResourceNames.TableProcessingErrorMsg); } }
		public static string TextBoxProcessingErrorMsg { get { return GetResource(ResourceNames.TextBoxProcessingErrorMsg); } }
		public static string UnknownDataProviderErrorMsg { get { return GetResource(ResourceNames.UnknownDataProviderErrorMsg); } }
		public static string UnknownReportItemTypeErrorMsg { get { return GetResource(ResourceNames.UnknownReportItemTypeErrorMsg); } }
		public static string ValidationErrorsErrorMsg { get { return GetResource(ResourceNames.ValidationErrorsErrorMsg); } }
		public static string XmlWriterCreateErrorMsg { get { return GetResource(ResourceNames.XmlWriterCreateErrorMsg); } }
		#endregion  // Messages

		#region Formatted messages
		public static string AssemblyNotFoundErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.AssemblyNotFoundErrorMsg, arg0);
		}

		public static string ConnectionNotFoundErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.ConnectionNotFoundErrorMsg, arg0);
		}

		public static string CouldNotFindInformationForTypeErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.CouldNotFindInformationForTypeErrorMsg, arg0);
		}

		public static string CouldNotFindMethodForTypeErrorMsg(object arg0, object arg1)
		{
			return FormatResource(ResourceNames.CouldNotFindMethodForTypeErrorMsg, arg0, arg1);
		}

		public static string CouldNotLoadTypeErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.CouldNotLoadTypeErrorMsg, arg0);
		}

		public static string MissingSqlParameterErrorMsg(object arg0, object arg1)
		{
			return FormatResource(ResourceNames.MissingSqlParameterErrorMsg, arg0, arg1);
		}

		public static string ObjectDisposedErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.ObjectDisposedErrorMsg, arg0);
		}

		public static string ParameterlessConstructorMissingErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.ParameterlessConstructorMissingErrorMsg, arg0);
		}

		public static string ReportDefinitionLoadErrorMsg(object arg0, object arg1)
		{
			return FormatResource(ResourceNames.ReportDefinitionLoadErrorMsg, arg0, arg1);
		}

		public static string ReportMigrationErrorMsg(object arg0, object arg1)
		{
			return FormatResource(ResourceNames.ReportMigrationErrorMsg, arg0, arg1);
		}

		public static string ReportNotFoundErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.ReportNotFoundErrorMsg, arg0);
		}

		public static string ReportStorageLoadErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.ReportStorageLoadErrorMsg, arg0);
		}

		public static string ReportStorageRestoreErrorMsg(object arg0, object arg1, object arg2)
		{
			return FormatResource(ResourceNames.ReportStorageRestoreErrorMsg, arg0, arg1, arg2);
		}

		public static string ReportStorageSaveError(object arg0, object arg1, object arg2)
		{
			return FormatResource(ResourceNames.ReportStorageSaveError, arg0, arg1, arg2);
		}

		public static string ReportStorageStoreErrorMsg(object arg0)
		{
			return FormatResource(ResourceNames.ReportStorageStoreErrorMsg, arg0);
		}

		public static string SessionExpired(object arg0)
		{
			return FormatResource(ResourceNames.SessionExpired, arg0);
		}

		public static string UnknownDataSourceTypeErrorMsg(object arg0, object arg1)
		{
			return FormatResource(ResourceNames.UnknownDataSourceTypeErrorMsg, arg0, arg1);
		}
		#endregion  // Formatted messages

		#region ResourceNames
		public class ResourceNames
		{
			public const string AssemblyNotFoundErrorMsg = "AssemblyNotFoundErrorMsg";
			public const string BadSplittedSequence = "BadSplittedSequence";
			public const string CancelErrorMsg = "CancelErrorMsg";
			public const string CannotChangePropertyErrorMsg = "CannotChangePropertyErrorMsg";
			public const string CannotCreateRecordsCollectionErrorMsg = "CannotCreateRecordsCollectionErrorMsg";
			public const string CannotPrintAndExportAtTheSameTime = "CannotPrintAndExportAtTheSameTime";
			public const string CannotRepaginateAndExportAtTheSameTime = "CannotRepaginateAndExportAtTheSameTime";
			public const string CannotRepaginateAndPrintAtTheSameTime = "CannotRepaginateAndPrintAtTheSameTime";
			public const string CannotRestartUnfinishedProccessingcursor = "CannotRestartUnfinishedProccessingcursor";
			public const string ChartProcessingErrorMsg = "ChartProcessingErrorMsg";
			public const string ConnectionNotFoundErrorMsg = "ConnectionNotFoundErrorMsg";
			public const string CouldNotFindInformationForTypeErrorMsg = "CouldNotFindInformationForTypeErrorMsg";
			public const string CouldNotFindMethodForTypeErrorMsg = "CouldNotFindMethodForTypeErrorMsg";
			public const string CouldNotLoadTypeErrorMsg = "CouldNotLoadTypeErrorMsg";
			public const string CustomReportItemProcessingErrorMsg = "CustomReportItemProcessingErrorMsg";
			public const string DataCursorNoMoreItemsMsg = "DataCursorNoMoreItemsMsg";
			public const string DataCursorNotOpenedMsg = "DataCursorNotOpenedMsg";
			public const string DataSourceNotFoundErrorMsg = "DataSourceNotFoundErrorMsg";
			public const string DuplicateParametersErrorMsg = "DuplicateParametersErrorMsg";
			public const string EmptyExportFormatErrorMsg = "EmptyExportFormatErrorMsg";
			public const string ErrorParsingExpressionErrorMsg = "ErrorParsingExpressionErrorMsg";
			public const string ExportAlreadyInProgressErrorMsg = "ExportAlreadyInProgressErrorMsg";
			public const string ExportComponentErrorMsg = "ExportComponentErrorMsg";
			public const string ExporterErrorMsg = "ExporterErrorMsg";
			public const string ExportingReportErrorMsg = "ExportingReportErrorMsg";
			public const string GetPageCountErrorMsg = "GetPageCountErrorMsg";
			public const string GetPageErrorMsg = "GetPageErrorMsg";
			public const string GetPageRangeErrorMsg = "GetPageRangeErrorMsg";
			public const string ImageProcessingErrorMsg = "ImageProcessingErrorMsg";
			public const string InitializePlannerErrorMsg = "InitializePlannerErrorMsg";
			public const string InvalidDataSourceNamesErrorMsg = "InvalidDataSourceNamesErrorMsg";
			public const string InvalidDataStoreLoaderTypeErrorMsg = "InvalidDataStoreLoaderTypeErrorMsg";
			public const string InvalidExportFormatErrorMsg = "InvalidExportFormatErrorMsg";
			public const string InvalidExportFormatErrorSlMsg = "InvalidExportFormatErrorSlMsg";
			public const string InvalidFieldNameErrorMsg = "InvalidFieldNameErrorMsg";
			public const string InvalidPageBreakErrorMsg = "InvalidPageBreakErrorMsg";
			public const string InvalidPageRangeErrorMsg = "InvalidPageRangeErrorMsg";
			public const string InvalidPaginationStateErrorMsg = "InvalidPaginationStateErrorMsg";
			public const string InvalidProcessingCursorLocation = "InvalidProcessingCursorLocation";
			public const string InvalidResourceFormatErrorMsg = "InvalidResourceFormatErrorMsg";
			public const string LabelProcessingErrorMsg = "LabelProcessingErrorMsg";
			public const string MissingDataSourceErrorMsg = "MissingDataSourceErrorMsg";
			public const string MissingSqlParameterErrorMsg = "MissingSqlParameterErrorMsg";
			public const string NoDataRegionItemsCannotRequestCursorErrorMsg = "NoDataRegionItemsCannotRequestCursorErrorMsg";
			public const string NotEnoughSpaceForContentErrorMsg = "NotEnoughSpaceForContentErrorMsg";
			public const string ObjectDisposedErrorMsg = "ObjectDisposedErrorMsg";
			public const string ParameterlessConstructorMissingErrorMsg = "ParameterlessConstructorMissingErrorMsg";
			public const string ProcessingReportErrorMsg = "ProcessingReportErrorMsg";
			public const string RecordsListErrorMsg = "RecordsListErrorMsg";
			public const string ReportDataErrorErrorMsg = "ReportDataErrorErrorMsg";
			public const string ReportDataManagerErrorMsg = "ReportDataManagerErrorMsg";
			public const string ReportDefinitionLoadErrorMsg = "ReportDefinitionLoadErrorMsg";
			public const string ReportMigrationErrorMsg = "ReportMigrationErrorMsg";
			public const string ReportNotFoundErrorMsg = "ReportNotFoundErrorMsg";
			public const string ReportProcessingUnknownErrorErrorMsg = "ReportProcessingUnknownErrorErrorMsg";
			public const string ReportStorageLoadErrorMsg = "ReportStorageLoadErrorMsg";
			public const string ReportStorageRestoreErrorMsg = "ReportStorageRestoreErrorMsg";
			public const string ReportStorageSaveError = "ReportStorageSaveError";
			public const string ReportStorageStoreErrorMsg = "ReportStorageStoreErrorMsg";
			public const string RIAServicesConnectionTimeOutErrorMsg = "RIAServicesConnectionTimeOutErrorMsg";
			public const string RIAServicesGeneralErrorErrorMsg = "RIAServicesGeneralErrorErrorMsg";
			public const string ScenarioNotImplementedErrorMsg = "ScenarioNotImplementedErrorMsg";
			public const string SeeOverridesErrorMsg = "SeeOverridesErrorMsg";
			public const string SessionExpired = "SessionExpired";
			public const string TableProcessingErrorMsg = "TableProcessingErrorMsg";
			public const string TextBoxProcessingErrorMsg = "TextBoxProcessingErrorMsg";
			public const string UnknownDataProviderErrorMsg = "UnknownDataProviderErrorMsg";
			public const string UnknownDataSourceTypeErrorMsg = "UnknownDataSourceTypeErrorMsg";
			public const string UnknownReportItemTypeErrorMsg = "UnknownReportItemTypeErrorMsg";
			public const string ValidationErrorsErrorMsg = "ValidationErrorsErrorMsg";
			public const string XmlWriterCreateErrorMsg = "XmlWriterCreateErrorMsg";

			public ResourceNames()
			{
			}
		}
		#endregion  // ResourceNames
	}
}
