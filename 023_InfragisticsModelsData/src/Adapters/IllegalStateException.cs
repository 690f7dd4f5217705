/*
 * Thrown by AdapterRegistry when a lookup runs while unfrozen or a registration runs while frozen.
 */
namespace Infragistics.Models.Data.Adapters
{
    [global::System.Serializable]
    public class IllegalStateException : System.Exception
    {
        internal IllegalStateException(string message)
            : base(message)
        {
        }
    }
}
