/*
 * Builds the runtime parameters of a report from its parameter definitions and the caller's string
 * values, then fills each parameter's list of selectable values. GetParametersValues drives the
 * work. CreateParametersForProcessing makes one Parameter per definition and registers it with the
 * evaluation context. LoadParameterValues then adds fixed or expression-computed choices, and
 * LoadParameterDataSourceReference adds choices read from a data source. Both loaders record a
 * parent-child link whenever an expression or a data source query refers to another parameter. A
 * failed expression comes back as the ErrorToken string instead of an exception, and that failure
 * empties the parameter's choices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Infragistics.Reports.Engine.Data;
using Infragistics.Reports.Expressions;
using System.Runtime.CompilerServices;

namespace Infragistics.Reports.Engine
{
    using ReportDefinition = Infragistics.Reports;

    internal class ParametersHelper
    {
        /// <summary>
        /// Sentinel returned by EvaluateParameterValueExpression instead of a value when parsing
        /// fails, a referenced parameter has no supplied value, or evaluation fails. Callers
        /// compare against it case-insensitively, so a real value with this text is also treated as
        /// a failure.
        /// </summary>
        internal const string ErrorToken = "#ERROR#";

        /// <summary>
        /// Shared facade through which the parser, expression evaluator, evaluation context, report
        /// model, data source manager and report session are all reached.
        /// </summary>
        internal readonly ServiceModelFacade<IReportProcessor> ServiceModel;

        internal ParametersHelper(ServiceModelFacade<IReportProcessor> serviceModel)
        {
            this.ServiceModel = serviceModel;
        }

        /// <summary>
        /// Returns the definition's default unchanged, except that a boolean parameter with a null
        /// or empty default gets "False", so a boolean always has a default.
        /// </summary>
        internal static string CreateParameterDefaultValue(ReportDefinition.Parameter parameterDefinition)
        {
            var result = parameterDefinition.DefaultValue;
            if (string.IsNullOrEmpty(result) && parameterDefinition.DataType == typeof(bool))
            {
                return bool.FalseString;
            }

            return result;
        }

        /// <summary>
        /// Chooses the initial selection in priority order: the caller's value under the parameter
        /// name, then a non-empty default, then a single empty string for a blank-allowed string
        /// parameter, then null for a nullable parameter. Only when none of these applies and
        /// isProcessing is true does it throw; otherwise it returns null. Example: a non-nullable
        /// int parameter with no value and no default throws while a report is processed, but
        /// yields null when parameters are only being listed.
        /// </summary>
        internal static IEnumerable<object> CreateParameterSelectedValues(ReportDefinition.Parameter parameterDefinition, IDictionary<string, string> parameterValues, bool isProcessing)
        {
            /*Update parameter information. SelectedValue*/
            if (parameterValues != null && parameterValues.ContainsKey(parameterDefinition.Name))
            {
                return Parameter.GetParameterSelectedValuesList(parameterDefinition.DataType, parameterValues[parameterDefinition.Name]);
            }

            if (!string.IsNullOrEmpty(parameterDefinition.DefaultValue))
            {
                return Parameter.GetParameterSelectedValuesList(parameterDefinition.DataType, parameterDefinition.DefaultValue);
            }

            if (parameterDefinition.DataType == typeof(string) && parameterDefinition.AllowBlank)
            {
                return new[] { string.Empty };
            }

            if (parameterDefinition.Nullable)
            {
                return null;
            }

            // No match, and not stringable (so not an empty string).
            if (isProcessing)
            {
                // The engine error is attached to the exception as well as supplying its message,
                // so callers receive both.
                var errorMessage = new ParameterValueEngineError(parameterDefinition.Name, ErrorSeverity.Error);
                var parameterValueException = new InternalProcessorException(errorMessage.Message);
                parameterValueException.AddError(errorMessage);
                throw parameterValueException;
            }

            return null;
        }

        /// <summary>
        /// Copies the definition's flags to a new Parameter, computes its default and selection,
        /// and registers it with the evaluation context under its name. If
        /// CreateParameterSelectedValues throws, the parameter is never registered.
        /// </summary>
        internal Parameter CreateParameter(ReportDefinition.Parameter parameterDefinition, IDictionary<string, string> parameterValues, bool isProcessing)
        {
            var parameter = new Parameter
                {
                    Name = parameterDefinition.Name,
                    DisplayName = parameterDefinition.DisplayName,
                    ParameterType = parameterDefinition.DataType,
                    Nullable = parameterDefinition.Nullable,
                    AllowBlank = parameterDefinition.AllowBlank,
                    Hidden = parameterDefinition.Hidden,
                    DefaultValue = CreateParameterDefaultValue(parameterDefinition),
                    SelectedValues = CreateParameterSelectedValues(parameterDefinition, parameterValues, isProcessing)
                };

            this.ServiceModel.EvaluationContext.AddParameter(parameter);

            return parameter;
        }

        /// <summary>
        /// Creates every parameter with isProcessing false, so a missing required value leaves a
        /// null selection instead of throwing. All parameters exist before any valid values load,
        /// so a reference to a parameter defined later still resolves. The dictionary keeps each
        /// definition beside its runtime parameter. The session's ProcessingFinished flag is set
        /// only after every parameter has loaded.
        /// </summary>
        internal IEnumerable<Parameter> GetParametersValues(IDictionary<string, string> parametersValues)
        {
            var createdParameters = this.CreateParametersForProcessing(parametersValues, false);

            foreach (var defParameter in createdParameters)
            {
                this.LoadParameterValues(defParameter.Key, defParameter.Value, createdParameters.Values, parametersValues);
                this.LoadParameterDataSourceReference(defParameter.Key, defParameter.Value, createdParameters.Values, parametersValues);
            }

            this.ServiceModel.ReportSession.ProcessingFinished = true;

            return createdParameters.Values;
        }

        /// <summary>
        /// Adds the definition's fixed valid values; it returns at once when the definition lists
        /// none. A value not starting with "=" is copied with its label unchanged. A value starting
        /// with "=" is an expression, and both its value and its label are evaluated. The first
        /// failure stops the loop, and every choice added so far is cleared, so the parameter ends
        /// with either all its listed values or none.
        /// </summary>
        internal void LoadParameterValues(ReportDefinition.Parameter definition, Parameter parameter, IEnumerable<Parameter> parameters, IDictionary<string, string> parametersValues)
        {
            if (definition.ValidValues == null || definition.ValidValues.ParameterValues == null)
            {
                return;
            }

            var evaluationError = false;

            foreach (var validParameterValue in definition.ValidValues.ParameterValues)
            {
                var parameterValuePair = new ParameterValuePair();
                if (!validParameterValue.Value.ToString().StartsWith("=", StringComparison.OrdinalIgnoreCase))
                {
                    parameterValuePair.Value = validParameterValue.Value;
                    parameterValuePair.Label = validParameterValue.Label;
                }
                else
                {
                    var value = this.EvaluateParameterValueExpression(parameter, parameters, validParameterValue.Value, parametersValues);
                    if (value.Equals(ErrorToken, StringComparison.OrdinalIgnoreCase))
                    {
                        evaluationError = true;
                        break;
                    }

                    parameterValuePair.Value = value;

                    var label = this.EvaluateParameterValueExpression(parameter, parameters, validParameterValue.Label, parametersValues);
                    if (label.Equals(ErrorToken, StringComparison.OrdinalIgnoreCase))
                    {
                        evaluationError = true;
                        break;
                    }

                    parameterValuePair.Label = label;
                }

                parameter.AddAvailableValue(parameterValuePair);
            }

            // AvailableValues can be null when nothing was added before the failure, hence the
            // check.
            if (evaluationError && parameter.AvailableValues != null)
            {
                parameter.AvailableValues.Clear();
            }
        }

        /// <summary>
        /// Parses the expression and returns its evaluated value as text, or ErrorToken. Every
        /// parameter the expression names must have a value in selectedParametersValues, otherwise
        /// the result is ErrorToken even when parsing succeeds. Each referenced parameter that
        /// exists still gains currentParameter as a child, so the dependency is recorded even when
        /// evaluation fails. Example: an expression naming a parameter Country, with no "Country"
        /// key supplied, links Country to the current parameter and returns ErrorToken.
        /// </summary>
        internal string EvaluateParameterValueExpression(
                                        Parameter currentParameter,
                                        IEnumerable<Parameter> processingParameters,
                                        string value,
                                        IDictionary<string, string> selectedParametersValues)
        {
            var parsedResult = this.ServiceModel.Parser.ParseExpression(value);
            if (parsedResult.Errors.Any())
            {
                return ErrorToken;
            }

            var parameters = Utilities.GetParametersMemberAccessExpression(parsedResult.Expression);
            var canBeCalculate = true;
            foreach (var parameter in parameters)
            {
                // The first member of each parameter access must be an identifier naming the
                // parameter; any other form makes the whole expression fail.
                var parameterName = parameter.Members[0] as IdentifierLiteral;
                if (parameterName == null)
                {
                    return ErrorToken;
                }

                var referencedParameter = processingParameters.FirstOrDefault(x => x.Name.Equals(parameterName.Value));
                if (selectedParametersValues == null || !selectedParametersValues.ContainsKey(parameterName.Value))
                {
                    // The loop continues after a missing value, so every referenced parameter
                    // still records the child link.
                    canBeCalculate = false;
                }

                // The containment check keeps a parent's child list free of duplicates when
                // several values or labels refer to the same parent.
                if (referencedParameter != null && !referencedParameter.ContainsChildParameter(currentParameter))
                {
                    referencedParameter.AddChildParameter(currentParameter);
                }
            }

            if (!canBeCalculate)
            {
                return ErrorToken;
            }

            // Evaluation errors also become ErrorToken. A successful value is turned into text
            // with its own ToString.
            var evaluateResult = this.ServiceModel.ExpressionEvaluator.Evaluate(parsedResult.Expression);
            return !evaluateResult.Errors.Any() ? evaluateResult.Value.ToString() : ErrorToken;
        }

        /// <summary>
        /// Maps each definition to a new runtime parameter. Because CreateParameter runs inside the
        /// value projection, every parameter is also registered with the evaluation context here.
        /// ToDictionary throws if the same definition object appears twice.
        /// </summary>
        internal IDictionary<ReportDefinition.Parameter, Parameter> CreateParametersForProcessing(IDictionary<string, string> parametersValues, bool processingReport)
        {
            return this.ServiceModel.ReportModel.ReportDefinition.Parameters.ToDictionary(
                    parameterDefinition => parameterDefinition,
                    parameterDefinition => this.CreateParameter(parameterDefinition, parametersValues, processingReport));
        }

        /// <summary>
        /// Fills the choices of a parameter whose valid values come from a data source. Each query
        /// parameter of that data source that matches a report parameter becomes a parent of this
        /// one, and the parent's selection is refreshed from the caller's value or the parent's
        /// default. A parent with neither disables this parameter and stops loading. Otherwise the
        /// data source is read, and each item's label and value members become one choice. A
        /// parameter left with no choices is disabled.
        /// </summary>
        internal void LoadParameterDataSourceReference(ReportDefinition.Parameter definition, Parameter parameter, IEnumerable<Parameter> parameters, IDictionary<string, string> selectedParametersValues)
        {
            if (definition.ValidValues == null || definition.ValidValues.DataSourceReference == null)
            {
                return;
            }

            var dataSourceReference = definition.ValidValues.DataSourceReference;
            var queryParameters = this.ServiceModel.DataSourceManager.GetQueryParameterNames(dataSourceReference.DataSourceName);

            var dependencedParameterFound = true;
            // A null list of query parameter names means the data source depends on no parameter,
            // so loading goes ahead.
            if (queryParameters != null)
            {
                foreach (var queryParameter in queryParameters)
                {
                    var parentParameterName = queryParameter;
                    var currentParameter = parameters.FirstOrDefault(x => x.Name.Equals(parentParameterName));
                    if (currentParameter != null)
                    {
                        currentParameter.AddChildParameter(parameter);

                        string parameterSelectedValues;
                        // The caller's value wins over the parent's default, the same order used
                        // in CreateParameterSelectedValues.
                        if (selectedParametersValues != null && selectedParametersValues.TryGetValue(parentParameterName, out parameterSelectedValues))
                        {
                            currentParameter.SelectedValues = Parameter.GetParameterSelectedValuesList(currentParameter.ParameterType, parameterSelectedValues);
                        }
                        else if (!string.IsNullOrEmpty(currentParameter.DefaultValue))
                        {
                            currentParameter.SelectedValues = Parameter.GetParameterSelectedValuesList(currentParameter.ParameterType, currentParameter.DefaultValue);
                        }
                        else
                        {
                            // The loop does not stop here, so later parents are still linked and
                            // refreshed.
                            dependencedParameterFound = false;
                            parameter.Disabled = true;
                        }
                    }
                }
            }

            if (!dependencedParameterFound)
            {
                return;
            }

            // Data source names match case-insensitively. An unknown name leaves the parameter
            // without data-source choices, but it is not disabled.
            var dataSource = this.ServiceModel.ReportModel.ReportDefinition.DataSources.FirstOrDefault(x => x.Name.Equals(dataSourceReference.DataSourceName, StringComparison.OrdinalIgnoreCase));
            if (dataSource == null)
            {
                return;
            }

            this.ServiceModel.DataSourceManager.RemoveReportDataSources();

            var reportDataSource = this.ServiceModel.DataSourceManager.GetReportDataSource(dataSource);
            foreach (var item in reportDataSource)
            {
                // The label is display text from ToString, while the value uses invariant
                // formatting. For example, 1.5 is stored as "1.5" even where the label shows
                // "1,5".
                parameter.AddAvailableValue(new ParameterValuePair
                {
                    Label = Format(item.GetProperty(dataSourceReference.LabelMember), false),
                        Value = Format(item.GetProperty(dataSourceReference.ValueMember), true)
                });
            }

            // AvailableValues stays null when the data source produced no items.
            if (parameter.AvailableValues == null)
            {
                //  This parameter has no selectable value, disable it.
                parameter.Disabled = true;
            }
        }

        /// <summary>
        /// Turns a data item member into text, and null stays null. With invariantCulture, a
        /// DateTime uses the round-trip "o" format and other IConvertible values convert under the
        /// invariant culture. Any other value, and every label, uses ToString.
        /// </summary>
        private static string Format(object value, bool invariantCulture)
        {
            if (value == null)
            {
                return null;
            }
            
            if (invariantCulture)
            {
                if (value is DateTime)
                {
                    return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                }
                else if (value is IConvertible)
                {
                    return (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture);
                }
            }
            return value.ToString();
        }
    }
}
