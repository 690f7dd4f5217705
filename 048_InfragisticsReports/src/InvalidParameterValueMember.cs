using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{

    /// <summary>
    /// This class is used to report the results of an invalid parameter value member 
    /// </summary>
    [Serializable]
    [DataContract]
    public class InvalidParameterValueMember : EngineError
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidParameterValueMember"/> class.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="dataSourceName">Name of the data source.</param>
        public InvalidParameterValueMember(string parameterName, string dataSourceName)
        {
            // No severity is passed, so whatever the parameterless base constructor sets applies.
            // The names are kept only inside the message text.
            DataContract.NotNull(parameterName, "parameterName");
            DataContract.NotNull(dataSourceName, "dataSourceName");
            Message = SR.InvalidParameterValueMember(parameterName, dataSourceName);
        }
    }
}
