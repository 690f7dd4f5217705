/*
 * Declares an empty public class that has no members and no behavior.
 */
namespace Infragistics.Models.Data.Serialization
{
    public class IDataIdProvider
    {

    }
}
