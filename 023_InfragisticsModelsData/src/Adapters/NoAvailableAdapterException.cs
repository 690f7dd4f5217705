/*
 * Thrown by AdapterRegistry.Require when neither a registered factory nor the fallback factory
 * yields an adapter.
 */
namespace Infragistics.Models.Data.Adapters
{
    [global::System.Serializable]
    public class NoAvailableAdapterException : System.Exception
    {
        internal NoAvailableAdapterException(string message)
            : base(message)
        {
        }
    }
}
