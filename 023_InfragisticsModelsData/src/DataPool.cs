using System.Threading;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Defines global <see cref="ResourcePool&lt;TResource&gt;"/> instances for the Data Layer.
	/// </summary>
	/// 
	/// <remarks>
	/// <para class="body">
	/// <b>Remarks</b>: A resource pool allows one to reduce memory consumption of frequently used resources (typically collections) by returning instance back to the pool. The next
	/// time a resource is required, one can get it from the pool, instead of allocating a new one. There might however be minor performance penalties, such as that the resource needs
	/// to be cleared before reuse.
	/// </para>
	/// </remarks>
	public static class DataPool
	{
		/// <summary>
		/// Returns an empty, read-only array.
		/// </summary>
		public static T[] Empty<T>()
		{
			return EmptyArray<T>._Empty;
		}

		/// <summary>
		/// Returns a pooled instance of the specified resource type, or a new instance if none is available.
		/// </summary>
		public static T Get<T>() where T : class, new()
		{
			return DataPoolStore<T>.Get();
		}

		/// <summary>
		/// Releases an instance back to the pool for reuse. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Remarks</b>: For performance reasons, the returned instance is not guaranteed to be cleared when it is requested from the pool, and may contain residual resource 
		/// state applied by a previous consumer. If this is undesirable, the consumer should clear the resource state before reuse. If the resource itself is not disposable, 
		/// you should, as a courtesy, make sure that you clear any resource state before releasing it, to minimize the penalty of unnecessarily caused resource clearing. 
		/// </para>
		/// <para class="body">
		/// For example, the <see cref="DataObject"/>.<see cref="DataObject.Clear(bool) Clear(bool)"/> method can clear an instance as part of releasing.
		/// </para>
		/// </remarks>
		/// <param name="instance">The instance to release.</param>
		public static void Release<T>( T instance )
			where T : class, new()
		{
			DataPoolStore<T>.Release( instance );
		}

		#region DataPoolStore class

		/// <summary>
		/// Per-type pool that holds at most two instances. Get takes them atomically; when both
		/// slots are full, a released instance is dropped.
		/// </summary>
		private static class DataPoolStore<T>
			where T : class, new()
		{
			#region Private vars

			private static T _Value1;
			private static T _Value2;

			#endregion // Private vars

			#region Public methods

			public static T Get()
			{
				// Exchange with null takes ownership, so two threads can never receive the same
				// pooled instance.
				T instance = Interlocked.Exchange<T>( ref _Value1, null );

				if ( instance != null )
					return instance;

				instance = Interlocked.Exchange<T>( ref _Value2, null );

				if ( instance != null )
					return instance;

				return new T();
			}

			public static void Release( T instance )
			{
				// The check and the store are not atomic, so a concurrent release can overwrite a
				// slot and drop one instance. That only costs a later allocation.
				if ( _Value1 == null )
					_Value1 = instance;
				else if ( _Value2 == null )
					_Value2 = instance;
			}

			#endregion // Public methods
		}

		#endregion // DataPoolStore

		#region EmptyArray class

		private static class EmptyArray<T>
		{
			#region Public vars

			/// <summary>
			/// One shared empty array per element type; being zero-length, it cannot be written to.
			/// </summary>
			public static readonly T[] _Empty = new T[ 0 ];
			#endregion // Public vars
		}

		#endregion // EmptyArray
	}
}
