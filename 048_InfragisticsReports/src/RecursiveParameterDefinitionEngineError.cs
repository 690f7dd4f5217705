using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of a recursive parameter definition 
    /// </summary>
    [Serializable]
    [DataContract]
    public class RecursiveParameterDefinitionEngineError : EngineError
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecursiveParameterDefinitionEngineError"/> class.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="dataSourceName">Name of the data source.</param>
        public RecursiveParameterDefinitionEngineError(string parameterName, string dataSourceName)
        {
            // Both names are required but are not stored; they appear only in the message.
            DataContract.NotNull(parameterName, "parameterName");
            DataContract.NotNull(dataSourceName, "dataSourceName");
            // No severity is passed, so whatever the parameterless base constructor sets applies.
            Message = SR.ParameterRecursionErrorMsg( parameterName, dataSourceName );
        }
    }
}
