/*
 * AdapterRegistry.Require catches this from the fallback factory's constructor and rethrows
 * NoAvailableAdapterException.
 */
namespace Infragistics.Models.Data.Adapters
{
    [global::System.Serializable]
    public class InvalidAdapterTypeException : System.Exception
    {
        internal InvalidAdapterTypeException(string message)
            : base(message)
        {
        }
    }
}
