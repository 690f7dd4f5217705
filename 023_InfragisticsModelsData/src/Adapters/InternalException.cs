/*
 * Exception type with an internal constructor, so only this assembly can create it.
 */
namespace Infragistics.Models.Data.Adapters
{
    [global::System.Serializable]
    public class InternalException : System.Exception
    {
        internal InternalException(string message)
            : base(message)
        {
        }
    }
}
