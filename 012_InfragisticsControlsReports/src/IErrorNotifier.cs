using System;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Interface declaring the methods and properties allowing for handling errors.
    /// </summary>
    internal interface IErrorNotifier
    {
        /// <summary>
        /// Method for checking if error occurred in client.
        /// </summary>
        /// <param name="ex">Exception with info about error which occurred.</param>
        /// <returns>True if error occurred in client, false otherwise.</returns>
        bool CheckIfErrorOccurred(Exception ex);

        /// <summary>
        /// Method for checking if error occurred in client.
        /// </summary>
        /// <param name="ex">Exception with info about error which occurred.</param>
        /// <param name="stopProcessing">Flag determining if processing of report should be stopped now.</param>
        /// <returns>True if error occurred in client, false otherwise.</returns>
        bool CheckIfErrorOccurred(Exception ex, bool stopProcessing);
    }
}
