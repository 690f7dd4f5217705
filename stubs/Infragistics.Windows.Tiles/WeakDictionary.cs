// Dictionary that can hold its keys and/or values weakly; TileManager's container-to-item map is
// built with weak keys and strong values.
namespace Infragistics.Collections
{
	internal class WeakDictionary<TKey, TValue>
		where TKey : class
	{
		private readonly bool _weakKeys;
		private readonly bool _weakValues;

		public WeakDictionary( bool weakKeys, bool weakValues )
		{
			_weakKeys = weakKeys;
			_weakValues = weakValues;
		}
	}
}
