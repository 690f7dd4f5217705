using System;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// A <see cref="DataObject"/> that proxies a target object.
	/// </summary>
	/// <typeparam name="T">The target type.</typeparam>
	public class DataObjectProxy<T> : DataObject, IDataProxy<T>
	{
		#region Private vars
		private readonly DataProxyType _type;

		private DataProxyReference[] _proxyParents;
		private DataProxyReference[] _proxyPropertyValues;

		private bool _isModified;
		private T _proxyTarget;

		#endregion // Private vars

		#region Constructor

		/// <summary>
		/// newValue is passed through to DataProxyImpl.Initialize, which runs after the target is
		/// assigned.
		/// </summary>
		internal DataObjectProxy( DataProxyType type, T value, bool newValue )
		{
			_type = type;

			_proxyTarget = value;

			DataProxyImpl.Initialize( this, type, newValue );
		} 

		#endregion // Constructor

		#region Properties

		#region TargetObject ( IDataProxy Members )

		/// <summary>
		/// Returns the proxied object.
		/// </summary>
		/// <value>
		/// Always returns the same value as <see cref="Target"/>.
		/// </value>
		/// <seealso cref="DataObjectProxy{T}.Target"/>
		public object TargetObject
		{
			get { return _proxyTarget; }
		} 

		#endregion TargetObject ( IDataProxy Members )

		#region Target

		/// <summary>
		/// Returns the proxied object.
		/// </summary>
		public T Target
        {
			get { return _proxyTarget; }
		} 

		#endregion // Target

		#region IsModified

		/// <summary>
		/// Returns true if the proxy or any of its ancestors have been modified.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Remarks:</b> A proxy and its ancestors are considered modified if a property within the proxy, or within one of its proxy ancestors, have been changed between calls to <see cref="DataObjectProxy{T}.MarkModified"/> or <see cref="DataProxyTable{TxKey,TObject}"/> construction (if the proxy is a root proxy).
		/// </para>
		/// </remarks>
		/// <value>
		/// True if the proxy or any of its ancestors have been modified.
		/// </value>
		public bool IsModified
		{
			get { return _isModified; }
		} 

		#endregion // IsModified

		#endregion // Properties

		#region Methods

		#region GetDataType

		/// <summary>
		/// Returns the <see cref="DataType"/> of the proxy object.
		/// </summary>
		public override DataType GetDataType()
		{
			return _type;
		}

		#endregion GetDataType

		#region MarkModified

		/// <summary>
		/// Marks the proxy as modified, along with any proxy objects that have parent relationships with this proxy.
		/// </summary>
		public void MarkModified()
		{
			// The check stops the recursion once a proxy is already marked, so cycles in the
			// parent chain end. Marking only ever goes one way here; nothing in this class clears
			// the flag.
			if ( !_isModified )
			{
				_isModified = true;

				DataProxyImpl.MarkParentsModified( _proxyParents );
			}
		}

		#endregion // MarkModified

		#region RegisterParentProxy ( IDataProxy Members )

		bool IDataProxy.RegisterParentProxy( IDataProxy parent, DataProperty parentProperty )
		{
			return DataProxyImpl.RegisterParentProxy( parent, parentProperty, this, ref _proxyParents );
		}

		#endregion RegisterParentProxy ( IDataProxy Members )

		#region UnregisterParentProxy

		void IDataProxy.UnregisterParentProxy( IDataProxy parent, DataProperty parentProperty )
		{
			DataProxyImpl.UnregisterParentProxy( parent, parentProperty, ref _proxyParents );
		}

		#endregion // UnregisterParentProxy

		#region RegisterGetProxyFromProperty ( IDataProxy Members )

		void IDataProxy.RegisterGetProxyFromProperty( IDataProxy value, DataProperty property )
		{
			// The first-get event fires only when DataProxyImpl reports the registration as new.
			if ( DataProxyImpl.RegisterGetProxyFromProperty( value, property, this, ref _proxyPropertyValues ) )
				if ( _proxyPropertyFirstGet != null )
					_proxyPropertyFirstGet( this, new DataProxyPropertyGetEventArgs( this, property, value ) );
		} 

		#endregion RegisterGetProxyFromProperty ( IDataProxy Members )

		#region MarkProxyPropertyModified ( IDataProxy Members )

		void IDataProxy.MarkProxyPropertyModified( DataProperty property )
		{
			DataProxyImpl.MarkProxyPropertyModified<T>( this, property );
		}

		#endregion // MarkProxyPropertyModified ( IDataProxy Members )

		#region ModifyProxyTarget ( Internal )

		internal void ModifyProxyTarget<TValue>( IDataObjectProxyTargetModifier<T, TValue> modifier, TValue value )
		{
			// The target is passed by ref so a value-type T can be changed in place instead of on
			// a copy.
			modifier.ModifyProxyTarget( ref _proxyTarget, value );
		}

		#endregion // ModifyProxyTarget ( Internal )

		#region GetValue ( Protected )

		/// <summary>
		/// Checks go from most specific to least: simple proxy property, then reference property,
		/// then extension property, then base storage.
		/// </summary>
		protected override object GetValue( DataProperty property, bool createDefaultInstance )
		{
			var simpleProperty = property as DataProxyProperty<T>;
			if ( simpleProperty != null )
				return DataProxyImpl.GetValue<T>( this, simpleProperty );

			var proxyReferenceProperty = property as IDataProxyReferenceProperty<T>;
			if ( proxyReferenceProperty != null )
				return DataProxyImpl.GetValue<T>( this, proxyReferenceProperty );

			var proxyExtensionProperty = property as IDataProxyExtensionProperty;
			if ( proxyExtensionProperty != null )
				return DataProxyImpl.GetValue<T>( this, proxyExtensionProperty );

			return base.GetValue( property, createDefaultInstance );
		}

		#endregion // GetValue ( Protected )

		#region SetValue ( Protected )

		protected override void SetValue( DataProperty property, object value )
		{
			var simpleProperty = property as DataProxyProperty<T>;
			if ( simpleProperty != null )
			{
				DataProxyImpl.SetValue( this, simpleProperty, value );
				return;
			}

			var proxyReferenceProperty = property as IDataProxyReferenceProperty<T>;
			if ( proxyReferenceProperty != null )
			{
				DataProxyImpl.SetValue( this, proxyReferenceProperty, value );
				return;
			}

			var proxyExtensionProperty = property as IDataProxyExtensionProperty;
			if ( proxyExtensionProperty != null )
			{
				DataProxyImpl.SetValue( this, proxyExtensionProperty, value );
				return;
			}

			base.SetValue( property, value );
		} 

		#endregion // SetValue ( Protected )

		#endregion // Methods

		#region Events

		#region ProxyPropertyFirstGet

		EventHandler<DataProxyPropertyGetEventArgs> _proxyPropertyFirstGet;
		/// <summary>
		/// Notifies of the first time a proxied property is gotten.
		/// </summary>
		public event EventHandler<DataProxyPropertyGetEventArgs> ProxyPropertyFirstGet
		{
			// Lock-free add: the combine is retried until no other thread has replaced the
			// delegate between the read and the swap.
			add
			{
				EventHandler<DataProxyPropertyGetEventArgs> originalValue = null;
				EventHandler<DataProxyPropertyGetEventArgs> newValue = null;
				EventHandler<DataProxyPropertyGetEventArgs> eventBeforeUpdate = null;
            
				do
				{
					eventBeforeUpdate = _proxyPropertyFirstGet;
					newValue = (EventHandler<DataProxyPropertyGetEventArgs>)EventHandler<DataProxyPropertyGetEventArgs>.Combine( eventBeforeUpdate, value );
					originalValue = System.Threading.Interlocked.CompareExchange<EventHandler<DataProxyPropertyGetEventArgs>>( ref _proxyPropertyFirstGet, newValue, eventBeforeUpdate );
				} while ( originalValue != eventBeforeUpdate );
			}
			// Lock-free remove, retried the same way as add.
			remove
			{
				EventHandler<DataProxyPropertyGetEventArgs> originalValue = null;
				EventHandler<DataProxyPropertyGetEventArgs> newValue = null;
				EventHandler<DataProxyPropertyGetEventArgs> eventBeforeUpdate = null;
            
				do
				{    
					eventBeforeUpdate = _proxyPropertyFirstGet;
					newValue = (EventHandler<DataProxyPropertyGetEventArgs>)EventHandler<DataProxyPropertyGetEventArgs>.Remove( eventBeforeUpdate,value );
					originalValue = System.Threading.Interlocked.CompareExchange<EventHandler<DataProxyPropertyGetEventArgs>>( ref _proxyPropertyFirstGet, newValue, eventBeforeUpdate );
				} while ( originalValue != eventBeforeUpdate );
			}
		} 

		#endregion // ProxyPropertyFirstGet

		#endregion // Events
	}
}
