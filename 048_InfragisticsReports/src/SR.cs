namespace Infragistics.Reports {
    using System;
    using System.Reflection;

#pragma warning disable 1591
	
	/// <summary>
	///    A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	// Added the SuppressMessage attribute because FxCop issues a warning for having the same
	// name as the namespace.
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	[global::System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=true)]
	public class SR
	{

		// Don't let FxCop complain about having a default constructor
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public SR() {}

			// FXCop create a unique object for synchronized
		public static object InternalSyncObject
		{
			// Lazily creates the lock object without taking a lock itself. Several threads may
			// each build a candidate object, but CompareExchange stores only the first one, and
			// the others are dropped.
			get
			{
				// This unsynchronized check is only a shortcut. Correctness rests on the
				// CompareExchange below, which writes only while the field is still null.
				if ( object.ReferenceEquals( SR._internalSyncObject, null ) )
				{
					// The last argument, null, is the expected current value. If another thread
					// stored its object first, nothing is overwritten, so every caller locks on
					// the same instance.
					System.Threading.Interlocked.CompareExchange( ref SR._internalSyncObject,new object(), null );
				}
				// The field is read again after the exchange, so a thread whose candidate lost
				// still returns the object that won.
				return SR._internalSyncObject;
			}
		}

        /// <summary>
        /// This is built on first use by the ResourceManager getter and then kept for the life of
        /// the process. All lookups in this class go through it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceManager;
		/// <summary>
		/// This is set once by InternalSyncObject and never replaced. Replacing it would let two
		/// threads lock on different objects and both create a ResourceManager.
		/// </summary>
		private static object _internalSyncObject;

        /// <summary>
        /// When this is null, every lookup and format call falls back to the calling thread's own
        /// culture. It is static, so a value set here applies to all threads at once.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Each constant equals the key used by the matching lookup member below. The two must be
        /// changed together, or a name taken from here will no longer find the same text as the
        /// member.
        /// </summary>
        public class ResourceNames
        {
            /// <summary>
            /// The value must match a key in the embedded resources exactly. A key missing from all
            /// cultures makes GetString return null rather than throw.
            /// </summary>
            public const string AbortErrorMsg = "AbortErrorMsg";
            public const string AggregateExpressionReferencesInvalidDataSourceErrorMsg = "AggregateExpressionReferencesInvalidDataSourceErrorMsg";
            public const string AmbiguousScopeErrorMsg = "AmbiguousScopeErrorMsg";
            public const string AutoRenderDescription = "AutoRenderDescription";
            public const string BindingErrorMsg = "BindingErrorMsg";
            public const string CancelExecutionErrorMsg = "CancelExecutionErrorMsg";
            public const string CannotCreateRecordsErrorMsg = "CannotCreateRecordsErrorMsg";
            public const string CannotDeleteAssociatedGroupErrorMsg = "CannotDeleteAssociatedGroupErrorMsg";
            public const string CannotNestAggregateCallsErrorMsg = "CannotNestAggregateCallsErrorMsg";
            public const string CannotReadReportErrorMsg = "CannotReadReportErrorMsg";
            public const string CannotReadReportStreamErrorMsg = "CannotReadReportStreamErrorMsg";
            public const string ChartInvalidLabelMemberPathErrorMsg = "ChartInvalidLabelMemberPathErrorMsg";
            public const string ChartInvalidValueMemberPathErrorMsg = "ChartInvalidValueMemberPathErrorMsg";
            public const string ChartMemberPathErrorMsg = "ChartMemberPathErrorMsg";
            public const string ChildWindowStyleDescription = "ChildWindowStyleDescription";
            public const string ConfirmationDialogStyleDescription = "ConfirmationDialogStyleDescription";
            public const string CouldNotLoadTypeErrorMsg = "CouldNotLoadTypeErrorMsg";
            public const string CreateNewSessionErrorMsg = "CreateNewSessionErrorMsg";
            public const string CurrentPageDescription = "CurrentPageDescription";
            public const string DataErrorMsg = "DataErrorMsg";
            public const string DataSourceNotFoundErrorMsg = "DataSourceNotFoundErrorMsg";
            public const string DefinitionStreamDescription = "DefinitionStreamDescription";
            public const string DefinitionUriDescription = "DefinitionUriDescription";
            public const string DuplicateEscapedFieldsErrorMsg = "DuplicateEscapedFieldsErrorMsg";
            public const string EmptyDataSourceErrorMsg = "EmptyDataSourceErrorMsg";
            public const string ExceptionMessage = "ExceptionMessage";
            public const string ExportCanceledEventDescription = "ExportCanceledEventDescription";
            public const string ExportCompletedEventDescription = "ExportCompletedEventDescription";
            public const string ExporterErrorMsg = "ExporterErrorMsg";
            public const string ExportProgressEventDescription = "ExportProgressEventDescription";
            public const string ExportStartedEventDescription = "ExportStartedEventDescription";
            public const string ExpressionEvaluatorBuildErrorMsg = "ExpressionEvaluatorBuildErrorMsg";
            public const string ExpressionsAmbiguousFunctionCall = "ExpressionsAmbiguousFunctionCall";
            public const string ExpressionsCannotGenerateLinqForExpressionThatRequiresPostProcessing = "ExpressionsCannotGenerateLinqForExpressionThatRequiresPostProcessing";
            public const string ExpressionsEndEvaluateIsForAggregateExpressionsOnly = "ExpressionsEndEvaluateIsForAggregateExpressionsOnly";
            public const string ExpressionsErrorResult = "ExpressionsErrorResult";
            public const string ExpressionsEvaluationException = "ExpressionsEvaluationException";
            public const string ExpressionsEvaluationStackEmpty = "ExpressionsEvaluationStackEmpty";
            public const string ExpressionsFunctionNotFound = "ExpressionsFunctionNotFound";
            public const string ExpressionsIncompatibleOperands = "ExpressionsIncompatibleOperands";
            public const string ExpressionsInvalidAggregateFunctionName = "ExpressionsInvalidAggregateFunctionName";
            public const string ExpressionsInvalidExpression = "ExpressionsInvalidExpression";
            public const string ExpressionsInvalidLinqParameterType = "ExpressionsInvalidLinqParameterType";
            public const string ExpressionsOperandsCannotBeCompared = "ExpressionsOperandsCannotBeCompared";
            public const string ExpressionsPostProcessingRequired = "ExpressionsPostProcessingRequired";
            public const string FontNotTrueTypeCollectionErrorMsg = "FontNotTrueTypeCollectionErrorMsg";
            public const string GeneralValidationErrorMsg = "GeneralValidationErrorMsg";
            public const string GetFragmentsErrorMsg = "GetFragmentsErrorMsg";
            public const string GetPageCountErrorMsg = "GetPageCountErrorMsg";
            public const string GetPageErrorMsg = "GetPageErrorMsg";
            public const string GetPageRangeErrorMsg = "GetPageRangeErrorMsg";
            public const string GetParametersErrorMsg = "GetParametersErrorMsg";
            public const string GlobalContainerAlreadyInitializedErrorMsg = "GlobalContainerAlreadyInitializedErrorMsg";
            public const string InitializeTempFileErrorMsg = "InitializeTempFileErrorMsg";
            public const string InnerExceptionMessage = "InnerExceptionMessage";
            public const string InvalidCharLiteralErrorMsg = "InvalidCharLiteralErrorMsg";
            public const string InvalidContextErrorMsg = "InvalidContextErrorMsg";
            public const string InvalidDataContexErrorMsg = "InvalidDataContexErrorMsg";
            public const string InvalidDataSourceReferenceErrorMsg = "InvalidDataSourceReferenceErrorMsg";
            public const string InvalidFilterErrorMsg = "InvalidFilterErrorMsg";
            public const string InvalidFunctionErrorMsg = "InvalidFunctionErrorMsg";
            public const string InvalidFunctionSignatureErrorMsg = "InvalidFunctionSignatureErrorMsg";
            public const string InvalidGroupReferenceErrorMsg = "InvalidGroupReferenceErrorMsg";
            public const string InvalidGroupWithoutGroupExpressions = "InvalidGroupWithoutGroupExpressions";
            public const string InvalidHexadecimalColorErrorMsg = "InvalidHexadecimalColorErrorMsg";
            public const string InvalidMeasureUnitErrorMsg = "InvalidMeasureUnitErrorMsg";
            public const string InvalidMeasureValueErrorMsg = "InvalidMeasureValueErrorMsg";
            public const string InvalidMemberAccessErrorMsg = "InvalidMemberAccessErrorMsg";
            public const string InvalidNegationExpressionErrorMsg = "InvalidNegationExpressionErrorMsg";
            public const string InvalidNotExpressionErrorMsg = "InvalidNotExpressionErrorMsg";
            public const string InvalidPageRangeErrorMsg = "InvalidPageRangeErrorMsg";
            public const string InvalidParameterLabelMember = "InvalidParameterLabelMember";
            public const string InvalidParameterValueMember = "InvalidParameterValueMember";
            public const string InvalidRowTypeErrorMsg = "InvalidRowTypeErrorMsg";
            public const string InvalidSessionErrorMsg = "InvalidSessionErrorMsg";
            public const string InvalidThickness = "InvalidThickness";
            public const string InvalidThicknessErrorMsg = "InvalidThicknessErrorMsg";
            public const string InvalidThicknessLengthErrorMsg = "InvalidThicknessLengthErrorMsg";
            public const string IOErrorInitializingRimErrorMsg = "IOErrorInitializingRimErrorMsg";
            public const string IOErrorWritingPageErrorMsg = "IOErrorWritingPageErrorMsg";
            public const string IsExportVisibleDescription = "IsExportVisibleDescription";
            public const string IsFitToPageVisibleDescription = "IsFitToPageVisibleDescription";
            public const string IsFitToWidthVisibleDescription = "IsFitToWidthVisibleDescription";
            public const string IsJumpToPageVisibleDescription = "IsJumpToPageVisibleDescription";
            public const string IsPagerVisibleDescription = "IsPagerVisibleDescription";
            public const string IsParameterPaneVisibleDescription = "IsParameterPaneVisibleDescription";
            public const string IsRefreshVisibleDescription = "IsRefreshVisibleDescription";
            public const string IsToolBarVisibleDescription = "IsToolBarVisibleDescription";
            public const string IsZoomScaleVisibleDescription = "IsZoomScaleVisibleDescription";
            public const string ItemAlreadyDefinedErrorMsg = "ItemAlreadyDefinedErrorMsg";
            public const string LabelDefaultFontFamily = "LabelDefaultFontFamily";
            public const string LabelDefaultFontSize = "LabelDefaultFontSize";
            public const string LabelDefaultText = "LabelDefaultText";
            public const string MarginIsNegativeErrorMsg = "MarginIsNegativeErrorMsg";
            public const string MarginIsTooHighErrorMsg = "MarginIsTooHighErrorMsg";
            public const string MarginIsTooWideErrorMsg = "MarginIsTooWideErrorMsg";
            public const string MeasureIsNanErrorMsg = "MeasureIsNanErrorMsg";
            public const string MeasureIsNegativeErrorMsg = "MeasureIsNegativeErrorMsg";
            public const string MeasureIsNotGreaterThanErrorMsg = "MeasureIsNotGreaterThanErrorMsg";
            public const string MeasureIsNotPositiveErrorMsg = "MeasureIsNotPositiveErrorMsg";
            public const string MergedDictionaryDescription = "MergedDictionaryDescription";
            public const string MigrationCannotAppendAttributesDataSourceErrorMsg = "MigrationCannotAppendAttributesDataSourceErrorMsg";
            public const string MigrationCannotAppendAttributesErrorMsg = "MigrationCannotAppendAttributesErrorMsg";
            public const string MigrationCannotMigrateErrorMsg = "MigrationCannotMigrateErrorMsg";
            public const string MigrationInvalidDataSourceNumberErrorMsg = "MigrationInvalidDataSourceNumberErrorMsg";
            public const string MigrationInvalidReportErrorMsg = "MigrationInvalidReportErrorMsg";
            public const string MigrationNewerVersionErrorMsg = "MigrationNewerVersionErrorMsg";
            public const string MigrationPageSettingsNotFoundErrorMsg = "MigrationPageSettingsNotFoundErrorMsg";
            public const string MigrationPaperSizeNotFoundErrorMsg = "MigrationPaperSizeNotFoundErrorMsg";
            public const string MigrationSectionsNotFoundErrorMsg = "MigrationSectionsNotFoundErrorMsg";
            public const string MigrationWarningManyTimes = "MigrationWarningManyTimes";
            public const string MigrationWarningRemovedOperandOfCount = "MigrationWarningRemovedOperandOfCount";
            public const string MigrationWarningSyntaxError = "MigrationWarningSyntaxError";
            public const string MissingEscapeSequenceErrorMsg = "MissingEscapeSequenceErrorMsg";
            public const string NoGlyphTypefaceFoundErrorMsg = "NoGlyphTypefaceFoundErrorMsg";
            public const string NoOverloadsForErrorMsg = "NoOverloadsForErrorMsg";
            public const string ObjectDisposedErrorMsg = "ObjectDisposedErrorMsg";
            public const string OperandsMustBeBooleanErrorMsg = "OperandsMustBeBooleanErrorMsg";
            public const string OptionsCategoryDefaultUnits = "OptionsCategoryDefaultUnits";
            public const string OptionsDescriptionFontSizeMetric = "OptionsDescriptionFontSizeMetric";
            public const string OptionsDescriptionGridColor = "OptionsDescriptionGridColor";
            public const string OptionsDescriptionGridStep = "OptionsDescriptionGridStep";
            public const string OptionsDescriptionItemBoundsMetric = "OptionsDescriptionItemBoundsMetric";
            public const string OptionsDescriptionPaperSizeMetric = "OptionsDescriptionPaperSizeMetric";
            public const string OptionsDescriptionThicknessMetric = "OptionsDescriptionThicknessMetric";
            public const string OptionsDescriptionValidateReports = "OptionsDescriptionValidateReports";
            public const string OptionsNameFontSizeMetric = "OptionsNameFontSizeMetric";
            public const string OptionsNameGridColor = "OptionsNameGridColor";
            public const string OptionsNameGridStep = "OptionsNameGridStep";
            public const string OptionsNameItemBoundsMetric = "OptionsNameItemBoundsMetric";
            public const string OptionsNamePaperSizeMetric = "OptionsNamePaperSizeMetric";
            public const string OptionsNameThicknessMetric = "OptionsNameThicknessMetric";
            public const string OptionsNameValidateReports = "OptionsNameValidateReports";
            public const string OverlappingErrorMsg = "OverlappingErrorMsg";
            public const string PageDeserializationErrorMsg = "PageDeserializationErrorMsg";
            public const string PageFitDescription = "PageFitDescription";
            public const string PageSerializationErrorMsg = "PageSerializationErrorMsg";
            public const string PageSettingsDescription = "PageSettingsDescription";
            public const string PaperSizeName12x18 = "PaperSizeName12x18";
            public const string PaperSizeName16K = "PaperSizeName16K";
            public const string PaperSizeName85x13 = "PaperSizeName85x13";
            public const string PaperSizeName8K = "PaperSizeName8K";
            public const string PaperSizeNameA3 = "PaperSizeNameA3";
            public const string PaperSizeNameA4 = "PaperSizeNameA4";
            public const string PaperSizeNameA5 = "PaperSizeNameA5";
            public const string PaperSizeNameB4JIS = "PaperSizeNameB4JIS";
            public const string PaperSizeNameB5JIS = "PaperSizeNameB5JIS";
            public const string PaperSizeNameDoubleJapanPostcardRotated = "PaperSizeNameDoubleJapanPostcardRotated";
            public const string PaperSizeNameEnvelope10 = "PaperSizeNameEnvelope10";
            public const string PaperSizeNameEnvelopeB5 = "PaperSizeNameEnvelopeB5";
            public const string PaperSizeNameEnvelopeC5 = "PaperSizeNameEnvelopeC5";
            public const string PaperSizeNameEnvelopeDL = "PaperSizeNameEnvelopeDL";
            public const string PaperSizeNameEnvelopeMonarch = "PaperSizeNameEnvelopeMonarch";
            public const string PaperSizeNameExecutive = "PaperSizeNameExecutive";
            public const string PaperSizeNameExecutiveJIS = "PaperSizeNameExecutiveJIS";
            public const string PaperSizeNameLegal = "PaperSizeNameLegal";
            public const string PaperSizeNameLetter = "PaperSizeNameLetter";
            public const string PaperSizeNameStatement = "PaperSizeNameStatement";
            public const string ParameterCountMismatchAtErrorMsg = "ParameterCountMismatchAtErrorMsg";
            public const string ParameterDataSourceNotFound = "ParameterDataSourceNotFound";
            public const string ParameterNamedDoesNotExistErrorMsg = "ParameterNamedDoesNotExistErrorMsg";
            public const string ParameterRecursionErrorMsg = "ParameterRecursionErrorMsg";
            public const string Parameters_AllowBlankLabel = "Parameters_AllowBlankLabel";
            public const string Parameters_NullLabel = "Parameters_NullLabel";
            public const string ParametersDescription = "ParametersDescription";
            public const string ParameterValueErrorMsg = "ParameterValueErrorMsg";
            public const string ParseExpressionErrorMsg = "ParseExpressionErrorMsg";
            public const string ParsingErrorMsg = "ParsingErrorMsg";
            public const string PlannerErrorMsg = "PlannerErrorMsg";
            public const string PostProcessingExpressionLocationErrorMsg = "PostProcessingExpressionLocationErrorMsg";
            public const string PrintFinishedEventDescription = "PrintFinishedEventDescription";
            public const string PrintPreparingFinishedEventDescription = "PrintPreparingFinishedEventDescription";
            public const string PrintPreparingStartedEventDescription = "PrintPreparingStartedEventDescription";
            public const string PrintStartedEventDescription = "PrintStartedEventDescription";
            public const string PrintVisibilityDescription = "PrintVisibilityDescription";
            public const string ProcessingCanceledEventDescription = "ProcessingCanceledEventDescription";
            public const string ProcessingCompletedEventDescription = "ProcessingCompletedEventDescription";
            public const string ProcessingProgressEventDescription = "ProcessingProgressEventDescription";
            public const string ProcessingReportErrorMsg = "ProcessingReportErrorMsg";
            public const string ProcessingStartedEventDescription = "ProcessingStartedEventDescription";
            public const string ReadPageErrorMsg = "ReadPageErrorMsg";
            public const string RenderingErrorDescription = "RenderingErrorDescription";
            public const string RenderSettingsDescription = "RenderSettingsDescription";
            public const string RepaginateErrorMsg = "RepaginateErrorMsg";
            public const string ReportDefinitionErrorMsg = "ReportDefinitionErrorMsg";
            public const string ReportItemProcessorErrorMsg = "ReportItemProcessorErrorMsg";
            public const string ReportNotFoundErrorMsg = "ReportNotFoundErrorMsg";
            public const string ReportNotFoundErrorUriMsg = "ReportNotFoundErrorUriMsg";
            public const string ReportParametersProcessingErrorEventDescription = "ReportParametersProcessingErrorEventDescription";
            public const string ReportParametersSubmitEventDescription = "ReportParametersSubmitEventDescription";
            public const string ReportProcessingRequestedEventDescription = "ReportProcessingRequestedEventDescription";
            public const string ReportVersionInvalidArgumentErrorMsg = "ReportVersionInvalidArgumentErrorMsg";
            public const string ReportVersionInvalidFormatErrorMsg = "ReportVersionInvalidFormatErrorMsg";
            public const string RuntimeDataSourceContractMissmatchErrorMsg = "RuntimeDataSourceContractMissmatchErrorMsg";
            public const string RuntimeDataSourceErrorMsg = "RuntimeDataSourceErrorMsg";
            public const string ScopeMustBeConstantStringErrorMsg = "ScopeMustBeConstantStringErrorMsg";
            public const string ServerConfigurationErrorMsg = "ServerConfigurationErrorMsg";
            public const string ServerUriDescription = "ServerUriDescription";
            public const string SettingsCategory = "SettingsCategory";
            public const string StackTrace = "StackTrace";
            public const string StreamDeleteErrorMsg = "StreamDeleteErrorMsg";
            public const string StreamNotFoundErrorMsg = "StreamNotFoundErrorMsg";
            public const string StreamReadErrorMsg = "StreamReadErrorMsg";
            public const string StreamWriteErrorMsg = "StreamWriteErrorMsg";
            public const string StringToCharConversionErrorMsg = "StringToCharConversionErrorMsg";
            public const string TableColumnCanNotBeMoved = "TableColumnCanNotBeMoved";
            public const string ThicknessIsNanErrorMsg = "ThicknessIsNanErrorMsg";
            public const string ThicknessIsNegativeErrorMsg = "ThicknessIsNegativeErrorMsg";
            public const string TimeoutDownloadingReportErrorMsg = "TimeoutDownloadingReportErrorMsg";
            public const string ToolBarSettingsDescription = "ToolBarSettingsDescription";
            public const string TooManyOverloadsErrorMsg = "TooManyOverloadsErrorMsg";
            public const string TrialVersion = "TrialVersion";
            public const string TypeHasExportsErrorMsg = "TypeHasExportsErrorMsg";
            public const string UnableToFindScopeErrorMsg = "UnableToFindScopeErrorMsg";
            public const string UndefinedColorErrorMsg = "UndefinedColorErrorMsg";
            public const string UnexpectedEndStackErrorMsg = "UnexpectedEndStackErrorMsg";
            public const string UnknownErrorReadingPageErrorMsg = "UnknownErrorReadingPageErrorMsg";
            public const string UnknownErrorWritingPageErrorMsg = "UnknownErrorWritingPageErrorMsg";
            public const string UnknownInitializingRimErrorMsg = "UnknownInitializingRimErrorMsg";
            public const string UnknownModifiedPropertyErrorMsg = "UnknownModifiedPropertyErrorMsg";
            public const string UnrecognizedEscapeSequenceErrorMsg = "UnrecognizedEscapeSequenceErrorMsg";
            public const string ViewerEvents = "ViewerEvents";
            public const string WritePageErrorMsg = "WritePageErrorMsg";
            public const string ZoomScaleDescription = "ZoomScaleDescription";
            public const string ZoomScaleEventDescription = "ZoomScaleEventDescription";
        }

		/// <summary>
		///    Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			// This is double-checked lazy creation. The lock is taken only while the manager is
			// still null, so later calls read the field without locking.
			get
			{
				// This first check skips the lock on the common path once the manager exists.
				if ( object.ReferenceEquals( SR.resourceManager, null ) )
				{
					// Monitor.Enter/Exit is used here as the plain form of a lock block, with Exit
					// placed in the finally below.
					System.Threading.Monitor.Enter( SR.InternalSyncObject );
					try
					{
						// A second check is needed because another thread may have created the
						// manager while this one waited for the lock. Without it, two managers
						// could be built and one would replace the other.
						if ( object.ReferenceEquals( SR.resourceManager, null ) )
						{
							// The base name must match the embedded resource name in this
							// assembly. If it does not, the constructor still succeeds and the
							// failure appears as MissingManifestResourceException on the first
							// GetString call.
							global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Reports.SR", typeof(SR).Assembly);
							  // The instance is fully built in a local before it is published, so
							  // a thread on the unlocked fast path never sees a half-constructed
							  // manager.
							  System.Threading.Interlocked.Exchange( ref SR.resourceManager, temp);
						}
					}
					finally
					{
						// Exit sits in finally so the lock is released even if creating the
						// manager throws. In that case the field stays null and the next call
						// tries again.
						System.Threading.Monitor.Exit( SR.InternalSyncObject );
					}
				} 
				// After the first successful creation this always returns the same instance.
				return SR.resourceManager;
			}
		}

		/// <summary>
		///  Overrides the current thread's CurrentUICulture property for all
		///  resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				// A null result means no culture was set, and lookups use the calling thread's
				// CurrentUICulture.
				return SR.resourceCulture;
			}
			set
			{
				// Setting this changes the text returned by every later lookup from every thread.
				// Setting null restores per-thread UI culture lookup.
				SR.resourceCulture = value;
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string AbortErrorMsg
		{
			get
			{
				// Every simple property follows this pattern. It reads the text fresh on each call
				// in the current Culture, or in the thread's UI culture when Culture is null, and
				// returns null if the key is found in no culture.
				return SR.ResourceManager.GetString("AbortErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string AutoRenderDescription
		{
			get
			{
				return SR.ResourceManager.GetString("AutoRenderDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string BindingErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("BindingErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string CancelExecutionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("CancelExecutionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string CannotDeleteAssociatedGroupErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("CannotDeleteAssociatedGroupErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ChildWindowStyleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ChildWindowStyleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ConfirmationDialogStyleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ConfirmationDialogStyleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string CreateNewSessionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("CreateNewSessionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string CurrentPageDescription
		{
			get
			{
				return SR.ResourceManager.GetString("CurrentPageDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string DefinitionStreamDescription
		{
			get
			{
				return SR.ResourceManager.GetString("DefinitionStreamDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string DefinitionUriDescription
		{
			get
			{
				return SR.ResourceManager.GetString("DefinitionUriDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExceptionMessage
		{
			get
			{
				return SR.ResourceManager.GetString("ExceptionMessage", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExportCanceledEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ExportCanceledEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExportCompletedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ExportCompletedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExporterErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ExporterErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExportProgressEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ExportProgressEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExportStartedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ExportStartedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionEvaluatorBuildErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionEvaluatorBuildErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsCannotGenerateLinqForExpressionThatRequiresPostProcessing
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsCannotGenerateLinqForExpressionThatRequiresPostProcessing", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsEndEvaluateIsForAggregateExpressionsOnly
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsEndEvaluateIsForAggregateExpressionsOnly", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsErrorResult
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsErrorResult", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsEvaluationException
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsEvaluationException", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsIncompatibleOperands
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsIncompatibleOperands", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsInvalidAggregateFunctionName
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsInvalidAggregateFunctionName", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsInvalidExpression
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsInvalidExpression", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsInvalidLinqParameterType
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsInvalidLinqParameterType", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsOperandsCannotBeCompared
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsOperandsCannotBeCompared", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ExpressionsPostProcessingRequired
		{
			get
			{
				return SR.ResourceManager.GetString("ExpressionsPostProcessingRequired", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string FontNotTrueTypeCollectionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("FontNotTrueTypeCollectionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GeneralValidationErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GeneralValidationErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GetFragmentsErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GetFragmentsErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GetPageCountErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GetPageCountErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GetPageErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GetPageErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GetPageRangeErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GetPageRangeErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GetParametersErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GetParametersErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string GlobalContainerAlreadyInitializedErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("GlobalContainerAlreadyInitializedErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InitializeTempFileErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InitializeTempFileErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InnerExceptionMessage
		{
			get
			{
				return SR.ResourceManager.GetString("InnerExceptionMessage", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidCharLiteralErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidCharLiteralErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidNegationExpressionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidNegationExpressionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidNotExpressionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidNotExpressionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidPageRangeErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidPageRangeErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidRowTypeErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidRowTypeErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidSessionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidSessionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidThickness
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidThickness", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string InvalidThicknessLengthErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("InvalidThicknessLengthErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IOErrorInitializingRimErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("IOErrorInitializingRimErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IOErrorWritingPageErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("IOErrorWritingPageErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsExportVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsExportVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsFitToPageVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsFitToPageVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsFitToWidthVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsFitToWidthVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsJumpToPageVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsJumpToPageVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsPagerVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsPagerVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsParameterPaneVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsParameterPaneVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsRefreshVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsRefreshVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsToolBarVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsToolBarVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string IsZoomScaleVisibleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("IsZoomScaleVisibleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string LabelDefaultFontFamily
		{
			get
			{
				return SR.ResourceManager.GetString("LabelDefaultFontFamily", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string LabelDefaultFontSize
		{
			get
			{
				return SR.ResourceManager.GetString("LabelDefaultFontSize", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string LabelDefaultText
		{
			get
			{
				return SR.ResourceManager.GetString("LabelDefaultText", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MarginIsNegativeErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MarginIsNegativeErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MarginIsTooHighErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MarginIsTooHighErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MarginIsTooWideErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MarginIsTooWideErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MergedDictionaryDescription
		{
			get
			{
				return SR.ResourceManager.GetString("MergedDictionaryDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationCannotAppendAttributesDataSourceErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationCannotAppendAttributesDataSourceErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationCannotAppendAttributesErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationCannotAppendAttributesErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationCannotMigrateErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationCannotMigrateErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationInvalidDataSourceNumberErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationInvalidDataSourceNumberErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationInvalidReportErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationInvalidReportErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationNewerVersionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationNewerVersionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationPageSettingsNotFoundErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationPageSettingsNotFoundErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationPaperSizeNotFoundErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationPaperSizeNotFoundErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MigrationSectionsNotFoundErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MigrationSectionsNotFoundErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string MissingEscapeSequenceErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("MissingEscapeSequenceErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string NoGlyphTypefaceFoundErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("NoGlyphTypefaceFoundErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OperandsMustBeBooleanErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("OperandsMustBeBooleanErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsCategoryDefaultUnits
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsCategoryDefaultUnits", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionFontSizeMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionFontSizeMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionGridColor
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionGridColor", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionGridStep
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionGridStep", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionItemBoundsMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionItemBoundsMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionPaperSizeMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionPaperSizeMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionThicknessMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionThicknessMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsDescriptionValidateReports
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsDescriptionValidateReports", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNameFontSizeMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNameFontSizeMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNameGridColor
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNameGridColor", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNameGridStep
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNameGridStep", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNameItemBoundsMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNameItemBoundsMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNamePaperSizeMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNamePaperSizeMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNameThicknessMetric
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNameThicknessMetric", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string OptionsNameValidateReports
		{
			get
			{
				return SR.ResourceManager.GetString("OptionsNameValidateReports", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PageDeserializationErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("PageDeserializationErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PageFitDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PageFitDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PageSerializationErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("PageSerializationErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PageSettingsDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PageSettingsDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeName12x18
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeName12x18", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeName16K
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeName16K", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeName85x13
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeName85x13", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeName8K
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeName8K", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameA3
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameA3", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameA4
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameA4", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameA5
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameA5", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameB4JIS
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameB4JIS", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameB5JIS
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameB5JIS", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameDoubleJapanPostcardRotated
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameDoubleJapanPostcardRotated", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameEnvelope10
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameEnvelope10", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameEnvelopeB5
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameEnvelopeB5", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameEnvelopeC5
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameEnvelopeC5", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameEnvelopeDL
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameEnvelopeDL", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameEnvelopeMonarch
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameEnvelopeMonarch", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameExecutive
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameExecutive", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameExecutiveJIS
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameExecutiveJIS", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameLegal
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameLegal", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameLetter
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameLetter", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PaperSizeNameStatement
		{
			get
			{
				return SR.ResourceManager.GetString("PaperSizeNameStatement", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string Parameters_AllowBlankLabel
		{
			get
			{
				return SR.ResourceManager.GetString("Parameters_AllowBlankLabel", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string Parameters_NullLabel
		{
			get
			{
				return SR.ResourceManager.GetString("Parameters_NullLabel", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ParametersDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ParametersDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PlannerErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("PlannerErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PrintFinishedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PrintFinishedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PrintPreparingFinishedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PrintPreparingFinishedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PrintPreparingStartedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PrintPreparingStartedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PrintStartedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PrintStartedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string PrintVisibilityDescription
		{
			get
			{
				return SR.ResourceManager.GetString("PrintVisibilityDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ProcessingCanceledEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ProcessingCanceledEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ProcessingCompletedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ProcessingCompletedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ProcessingProgressEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ProcessingProgressEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ProcessingReportErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ProcessingReportErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ProcessingStartedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ProcessingStartedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReadPageErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ReadPageErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string RenderingErrorDescription
		{
			get
			{
				return SR.ResourceManager.GetString("RenderingErrorDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string RenderSettingsDescription
		{
			get
			{
				return SR.ResourceManager.GetString("RenderSettingsDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string RepaginateErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("RepaginateErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReportDefinitionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ReportDefinitionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReportNotFoundErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ReportNotFoundErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReportParametersProcessingErrorEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ReportParametersProcessingErrorEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReportParametersSubmitEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ReportParametersSubmitEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReportProcessingRequestedEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ReportProcessingRequestedEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ReportVersionInvalidArgumentErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ReportVersionInvalidArgumentErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string RuntimeDataSourceErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("RuntimeDataSourceErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ServerConfigurationErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("ServerConfigurationErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ServerUriDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ServerUriDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string SettingsCategory
		{
			get
			{
				return SR.ResourceManager.GetString("SettingsCategory", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string StackTrace
		{
			get
			{
				return SR.ResourceManager.GetString("StackTrace", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string StringToCharConversionErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("StringToCharConversionErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string TableColumnCanNotBeMoved
		{
			get
			{
				return SR.ResourceManager.GetString("TableColumnCanNotBeMoved", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ToolBarSettingsDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ToolBarSettingsDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string TrialVersion
		{
			get
			{
				// This is looked up like any other text, so the shown code applies no special
				// handling to it.
				return SR.ResourceManager.GetString("TrialVersion", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string UnexpectedEndStackErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("UnexpectedEndStackErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string UnknownErrorReadingPageErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("UnknownErrorReadingPageErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string UnknownErrorWritingPageErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("UnknownErrorWritingPageErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string UnknownInitializingRimErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("UnknownInitializingRimErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string UnknownModifiedPropertyErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("UnknownModifiedPropertyErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string UnrecognizedEscapeSequenceErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("UnrecognizedEscapeSequenceErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ViewerEvents
		{
			get
			{
				return SR.ResourceManager.GetString("ViewerEvents", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string WritePageErrorMsg
		{
			get
			{
				return SR.ResourceManager.GetString("WritePageErrorMsg", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ZoomScaleDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ZoomScaleDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized resource of type System.String.
		/// </summary>
		public static string ZoomScaleEventDescription
		{
			get
			{
				return SR.ResourceManager.GetString("ZoomScaleEventDescription", SR.resourceCulture);
			}
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string AggregateExpressionReferencesInvalidDataSourceErrorMsg(object arg0)
		{
			// The format provider is the same culture used for the lookup. If it is null,
			// string.Format formats the values with the thread's current culture, so a number such
			// as 1234.5 may appear as "1234.5" or "1234,5". If the text is missing, the null
			// format string makes string.Format throw ArgumentNullException.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("AggregateExpressionReferencesInvalidDataSourceErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string AmbiguousScopeErrorMsg(object arg0)
		{
			// There is one argument, so the stored text may only use placeholder {0}. A text that
			// refers to {1} makes string.Format throw FormatException. A null arg0 is written as
			// an empty string.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("AmbiguousScopeErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string CannotCreateRecordsErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("CannotCreateRecordsErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string CannotNestAggregateCallsErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("CannotNestAggregateCallsErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string CannotReadReportErrorMsg(object arg0, object arg1)
		{
			// This takes two arguments, so the stored text may use {0} and {1}. The order of
			// arguments must match the placeholder order in every translated text, although a
			// translation may move the placeholders within the sentence.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("CannotReadReportErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string CannotReadReportStreamErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("CannotReadReportStreamErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ChartInvalidLabelMemberPathErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ChartInvalidLabelMemberPathErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ChartInvalidValueMemberPathErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ChartInvalidValueMemberPathErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ChartMemberPathErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ChartMemberPathErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string CouldNotLoadTypeErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("CouldNotLoadTypeErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string DataErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("DataErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string DataSourceNotFoundErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("DataSourceNotFoundErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string DuplicateEscapedFieldsErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("DuplicateEscapedFieldsErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string EmptyDataSourceErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("EmptyDataSourceErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ExpressionsAmbiguousFunctionCall(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ExpressionsAmbiguousFunctionCall", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ExpressionsEvaluationStackEmpty(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ExpressionsEvaluationStackEmpty", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ExpressionsFunctionNotFound(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ExpressionsFunctionNotFound", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidContextErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidContextErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidDataContexErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidDataContexErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidDataSourceReferenceErrorMsg(object arg0, object arg1)
		{
			// The same two-placeholder rule applies: arg0 fills {0} and arg1 fills {1} in every
			// culture's text.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidDataSourceReferenceErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidFilterErrorMsg(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidFilterErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidFunctionErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidFunctionErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidFunctionSignatureErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidFunctionSignatureErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidGroupReferenceErrorMsg(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidGroupReferenceErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidGroupWithoutGroupExpressions(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidGroupWithoutGroupExpressions", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidHexadecimalColorErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidHexadecimalColorErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidMeasureUnitErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidMeasureUnitErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidMeasureValueErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidMeasureValueErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidMemberAccessErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidMemberAccessErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidParameterLabelMember(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidParameterLabelMember", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidParameterValueMember(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidParameterValueMember", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string InvalidThicknessErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("InvalidThicknessErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ItemAlreadyDefinedErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ItemAlreadyDefinedErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MeasureIsNanErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MeasureIsNanErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MeasureIsNegativeErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MeasureIsNegativeErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MeasureIsNotGreaterThanErrorMsg(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MeasureIsNotGreaterThanErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MeasureIsNotPositiveErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MeasureIsNotPositiveErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MigrationWarningManyTimes(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MigrationWarningManyTimes", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MigrationWarningRemovedOperandOfCount(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MigrationWarningRemovedOperandOfCount", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string MigrationWarningSyntaxError(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("MigrationWarningSyntaxError", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string NoOverloadsForErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("NoOverloadsForErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ObjectDisposedErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ObjectDisposedErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string OverlappingErrorMsg(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("OverlappingErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParameterCountMismatchAtErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParameterCountMismatchAtErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParameterDataSourceNotFound(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParameterDataSourceNotFound", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParameterNamedDoesNotExistErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParameterNamedDoesNotExistErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParameterRecursionErrorMsg(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParameterRecursionErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParameterValueErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParameterValueErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParseExpressionErrorMsg(object arg0, object arg1, object arg2)
		{
			// This takes three arguments, so the stored text may refer to {0}, {1} and {2}. Any
			// higher index throws FormatException when the text is formatted.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParseExpressionErrorMsg", SR.resourceCulture), arg0, arg1, arg2);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ParsingErrorMsg(object arg0, object arg1)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ParsingErrorMsg", SR.resourceCulture), arg0, arg1);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string PostProcessingExpressionLocationErrorMsg(object arg0, object arg1, object arg2)
		{
			// This takes three arguments. Adding a placeholder to the resource text requires
			// adding a parameter here, or formatting will fail at run time rather than at compile
			// time.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("PostProcessingExpressionLocationErrorMsg", SR.resourceCulture), arg0, arg1, arg2);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ReportItemProcessorErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ReportItemProcessorErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ReportNotFoundErrorUriMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ReportNotFoundErrorUriMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ReportVersionInvalidFormatErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ReportVersionInvalidFormatErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string RuntimeDataSourceContractMissmatchErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("RuntimeDataSourceContractMissmatchErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ScopeMustBeConstantStringErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ScopeMustBeConstantStringErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string StreamDeleteErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("StreamDeleteErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string StreamNotFoundErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("StreamNotFoundErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string StreamReadErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("StreamReadErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string StreamWriteErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("StreamWriteErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ThicknessIsNanErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ThicknessIsNanErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string ThicknessIsNegativeErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("ThicknessIsNegativeErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string TimeoutDownloadingReportErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("TimeoutDownloadingReportErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string TooManyOverloadsErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("TooManyOverloadsErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string TypeHasExportsErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("TypeHasExportsErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string UnableToFindScopeErrorMsg(object arg0)
		{
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("UnableToFindScopeErrorMsg", SR.resourceCulture), arg0);
		}

		/// <summary>
		///    Looks up a localized string and formats it with the given arguments.
		/// </summary>
		public static string UndefinedColorErrorMsg(object arg0)
		{
			// Like the other format methods, this looks up and formats on every call and caches
			// nothing. A change to Culture therefore takes effect immediately.
			return string.Format(SR.resourceCulture, SR.ResourceManager.GetString("UndefinedColorErrorMsg", SR.resourceCulture), arg0);
		}
	}
#pragma warning restore 1591
}
