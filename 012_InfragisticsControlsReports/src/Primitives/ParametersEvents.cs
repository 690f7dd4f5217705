/*
 * Carries the data that the parameter panel's events pass along. One part says whether a processed
 * report has parameters to show. The other holds the validation failures collected for submit,
 * each tied to a parameter's name, the label a user sees and the message. The parent view model
 * creates ParameterValidationError objects when a control reports a bad value and hands them out
 * in ParametersValidationEventArgs.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reports;

namespace Infragistics.Controls.Reports.Primitives
{
    internal sealed class ParametersEventArgs : EventArgs
    {
        private readonly bool _reportContainsParameters;

        internal ParametersEventArgs(bool reportContainsParameters)
        {            
            this._reportContainsParameters = reportContainsParameters;
        }

        public bool ReportContainsParameters
        {
            get
            {
                return this._reportContainsParameters;
            }
        }
    }

    internal sealed class ParameterValidationError
    {
        internal ParameterValidationError(string parameterName, string parameterDisplayName, string validationError)
        {
            DataContract.NotNull(parameterName, "parameterName");
            DataContract.NotNull(parameterDisplayName, "parameterDisplayName");
            DataContract.NotNull(validationError, "validationError");

            ParameterName = parameterName;
            ParameterDisplayName = parameterDisplayName;
            ValidationError = validationError;
        }

        /// <summary>
        /// Private setters make each error read-only once it is built.
        /// </summary>
        public string ParameterName { get; private set; }
        public string ParameterDisplayName { get; private set; }
        public string ValidationError { get; private set; }
    }

    internal sealed class ParametersValidationEventArgs : EventArgs
    {
        private readonly IEnumerable<ParameterValidationError> _validationErrors;

        internal ParametersValidationEventArgs(IEnumerable<ParameterValidationError> validationErrors)
        {
            // The sequence is stored by reference rather than copied, so enumeration reflects
            // whatever the caller's collection holds at that time.
            this._validationErrors = validationErrors;
        }

        public IEnumerable<ParameterValidationError> ValidationErrors
        {
            get
            {
                return this._validationErrors;
            }
        }
    }
}
