/*
 * Tests provider capabilities of type T; since T is contravariant, a filter for a base type can
 * serve derived types.
 */
namespace Infragistics.Reports
{
	internal interface IRuntimeServicesFilter<in T>
	{
		bool IsMatch(T providerCapabilities);
	}
}
