/*
 * Static helpers that DataObject property implementations call to write a backing field and then
 * publish the change. Each setter stores the new value in the caller's field, reports the write
 * with NotifyValueWritten, links or unlinks parent objects where the property sets parents, and
 * then goes through NotifyValueSet. NotifyValueSet tells the DataContext, updates dependencies,
 * calls the typed callback and raises PropertyChangedEvent, in that order. Collection
 * notifications use the same begin/raise/end bracket around dependencies and handler snapshots,
 * with the end calls in finally blocks. The Invoke overloads report begin and end to
 * DataActionManager only when it has listeners, and otherwise just run the handler.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.Models.Data.Bindings.Evaluation;
using Infragistics.Models.Data.Serialization;


namespace Infragistics.Models.Data
{
	[SuppressMessage( "Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix" )]
	public static class DataObjectImpl
	{
		#region Validations

		/// <summary>
		/// Only null is rejected, with an InvalidOperationException from ThrowPropertyCannotBeNull;
		/// an empty string passes.
		/// </summary>
		public static void ValidateStringValue( string value, string propertyName )
		{
			if ( value == null )
				ThrowPropertyCannotBeNull( propertyName );
		}

		#endregion

		#region Property setters

		/// <summary>
		/// Untyped setter for properties whose value may or may not be a DataObject. The field is
		/// written before any notification, so handlers that read obj already see the new value. No
		/// equality check is made, so assigning the same value still raises every notification.
		/// </summary>
		public static void SetObjectValue( DataObject obj, DataProperty property, object value, Action<object, object> propertyChanged, ref object field )
		{
			object oldValue = field;
            field = value;
            obj.NotifyValueWritten( property ); 

            DataObject newObjectValue = value as DataObject;
			DataObject oldObjectValue = oldValue as DataObject;

			// Parent handling is skipped when neither value is a DataObject, for example when an
			// int replaces a string. If the old value is a DataObject A and the new one is a
			// string, only A is unparented.
			if ( newObjectValue != null || oldObjectValue != null )
			{
				// A property that is itself the parent link never reparents the object it points
				// to, or the child would become its own parent's child.
				if ( property.IsSetParent && !property.IsParent )
					SetObjectParent( obj, oldObjectValue, newObjectValue, property );
			}

			NotifyValueSet( obj, property, oldValue, value, propertyChanged );
		}
		
		/// <summary>
		/// Typed variant for DataObject values. SetObjectParent ignores null sides, so no null test
		/// is needed before it.
		/// </summary>
		public static void SetDataObjectValue<T>( DataObject obj, DataProperty property, T value, Action<T, T> propertyChanged, ref T field )
			where T : DataObject
		{
			T oldValue = field;
			field = value;

			obj.NotifyValueWritten( property ); 

			if ( property.IsSetParent && !property.IsParent )
				SetObjectParent( obj, oldValue, value, property );

			NotifyValueSet<T>( obj, property, oldValue, value, propertyChanged );
		}
		
		public static void SetValue<T>( DataObject obj, DataProperty property, T value, Action<T, T> propertyChanged, ref T field )
		{
			T oldValue = field;
			field = value;

			obj.NotifyValueWritten( property );

			NotifyValueSet<T>( obj, property, oldValue, value, propertyChanged );
		}
		
		/// <summary>
		/// For a nullable field, a previous null is reported as default(T): an unset int? that is
		/// set to 7 reports old 0 and new 7. The field is never null after this call.
		/// </summary>
		public static void SetValue<T>( DataObject obj, DataProperty property, T value, ref T? field, Action<T, T> propertyChanged )
			where T : struct
		{
			T oldValue = field.HasValue ? field.Value : default( T );
			field = value;

			obj.NotifyValueWritten( property );

			NotifyValueSet<T>( obj, property, oldValue, value, propertyChanged );
		}

		#endregion // Property setters

		#region SetPropertyObjectWithParentToField<T>

		/// <summary>
		/// Unlike the setters above, parents are linked regardless of IsSetParent. Only the
		/// DataContext is told of the change: no dependencies are updated and no
		/// PropertyChangedEvent is raised. The previous field value is returned to the caller.
		/// </summary>
		public static T SetPropertyObjectWithParentToField<T>( DataObject obj, DataProperty property, T value, ref T field )
			where T : DataObject
		{
			// Set parent first, in case exception is thrown and we want the object to remain unchanged.
			SetObjectParent( obj, field, value, property );

			var oldValue = field;
			field = value;
			obj.NotifyValueWritten( property );

			if ( obj.DataContext != null && !property.IsHidden )
				obj.DataContext.NotifySetPropertyValue( obj, property, value, oldValue );

			return oldValue;
		}

		#endregion // SetPropertyObjectWithParentToField<T>

		#region HasCollectionChangedHandlers<T>

		/// <summary>
		/// True when anything could observe a change (a DataContext, a subscribed handler or
		/// collection dependencies), so a caller can skip building notification data when it is
		/// false.
		/// </summary>
		public static bool HasCollectionChangedHandlers<T>( T collection, DataEvent collectionChangedEvent )
			where T : DataObject, IDataCollection
		{
			return collection.DataContext != null || collectionChangedEvent.HasHandler( collection ) || collection.HasCollectionDependencies;
		}

		public static bool HasCollectionChangedHandlers<T>( DataCollection<T> collection, DataEvent collectionChangedEvent )
		{
			return collection.DataContext != null || collectionChangedEvent.HasHandler( collection ) || collection.HasCollectionDependencies;
		}

		#endregion // HasCollectionChangedHandlers<T>

		#region NotifyCollectionCreated

		/// <summary>
		/// Hidden properties produce no notification. The DataContext is told before handlers run,
		/// and EndRaiseEvent sits in finally so the handler snapshot is released even if the
		/// context throws.
		/// </summary>
		public static void NotifyCollectionCreated( DataObject obj, DataProperty property, IDataCollection collection )
		{
			if ( !property.IsHidden )
			{
				DataEventHandler[] handlers = DataEventManager.BeginRaiseEvent( obj );

				try
				{
					if ( obj.DataContext != null )
						obj.DataContext.NotifyCollectionCreated( obj, property, collection );

					if ( handlers != null )
						DataEventManager.Raise<DataCollectionCreatedEventArgs>( handlers, obj, DataObject.CollectionCreatedEvent, new DataCollectionCreatedEventArgs( property, collection ) );
				}
				finally
				{
					DataEventManager.EndRaiseEvent( handlers );
				}
			}
		}

		#endregion // NotifyCollectionCreated

		#region NotifyCollectionChanged

		/// <summary>
		/// oldItem and newItem each hold a single item or, when the matching array flag is true, an
		/// object[] of items. A collection with no owner property is still notified; only a hidden
		/// owner property suppresses it.
		/// </summary>
		public static void NotifyCollectionChanged<T>( T collection, DataEvent changedEvent,
			DataCollectionChangedAction action,
			object oldItem, int oldStartingIndex, bool oldItemArray,
			object newItem, int newStartingIndex, bool newItemArray )
			where T : DataObject, IDataCollection
		{
			DataProperty collectionProperty = collection.OwnerProperty;
			if ( collectionProperty != null && collectionProperty.IsHidden )
				return;

			// Dependencies and handlers are captured before any notification and released in the
			// finally block.
			DataDependency[] dependencies = collection.BeginUpdateDependencies( out int lastAccessIndex );
			DataEventHandler[] handlers = DataEventManager.BeginRaiseEvent( collection );

			try
			{
				if ( collection.DataContext != null )
					collection.DataContext.NotifyCollectionChanged( collection,
						oldItem, oldStartingIndex, oldItemArray,
						newItem, newStartingIndex, newItemArray );

				if ( dependencies != null )
					DataDependencyList.UpdateCollectionDependencies( dependencies, lastAccessIndex, collection,
						action,
						oldItem, oldStartingIndex, oldItemArray,
						newItem, newStartingIndex, newItemArray );

				// Event args are built only when handlers exist. A null item becomes the shared
				// empty array and a single item is wrapped: newItem "x" with newItemArray false
				// gives new object[] { "x" }.
				if ( collection.EventHandlers != null )
				{
					DataCollectionChangedEventArgs args = new DataCollectionChangedEventArgs( action, 
						oldItem == null ? DataCollectionChangedEventArgs.__EmptyArray : oldItemArray ? (object[])oldItem : new object[] { oldItem }, oldStartingIndex,
						newItem == null ? DataCollectionChangedEventArgs.__EmptyArray : newItemArray ? (object[])newItem : new object[] { newItem }, newStartingIndex );

					DataEventManager.Raise<DataCollectionChangedEventArgs>( handlers, collection, changedEvent, args );
				}
			}
			finally
			{
                collection.EndUpdateDependencies( dependencies );
				DataEventManager.EndRaiseEvent( handlers );
			}
		}

		#endregion // NotifyCollectionChanged

		#region Metadata

		/// <summary>
		/// The metadata helpers act directly on the Metadata collection of a DataType or
		/// DataMember.
		/// </summary>
		public static void SetMetadataCapacity( DataType type, int capacity )
		{
			type.Metadata.Capacity = capacity;
		}

		public static void AddMetadata( DataType type, DataObject metadata )
		{
			type.Metadata.Add( metadata );
		}

		public static void SetMetadataCapacity( DataMember member, int capacity )
		{
			member.Metadata.Capacity = capacity;
		}

		public static void AddMetadata( DataMember member, DataObject metadata )
		{
			member.Metadata.Add( metadata );
		}

		#endregion // Metadata

		#region Event subscription methods

		/// <summary>
		/// The handler is passed as object and DataEventManager stores it against obj for evnt.
		/// </summary>
		public static void Subscribe( DataObject obj, DataEvent evnt, object handler )
		{
			DataEventManager.Subscribe( obj, evnt, handler );
		}

		public static void Unsubscribe( DataObject obj, object handler )
		{
			DataEventManager.Unsubscribe( obj, handler );
		}

		#endregion // Event subscription methods

		#region Serialization

		/// <summary>
		/// Writes nothing when the object has no event handlers.
		/// </summary>
		public static void WriteEventCommands( DataObject obj, IDataPropertyWriter writer )
		{
			if ( obj.EventHandlers != null )
				DataEventManager.WriteCommandValues( obj.EventHandlers, writer );
		}

		#endregion // Serialization

		#region Actions

		/// <summary>
		/// The zero-argument overload reuses the shared _EmptyArgs array for both notifications
		/// instead of allocating one.
		/// </summary>
		public static void Invoke( DataObject obj, DataAction action, Action handler )
		{
			if ( DataActionManager.HasListeners )
			{
				DataActionManager.NotifyBeginInvoke( obj, action, DataObjectImpl._EmptyArgs );
				handler();
				DataActionManager.NotifyEndInvoke( obj, action, DataObjectImpl._EmptyArgs );
			}
			else
				handler();
		}

		/// <summary>
		/// The argument array is allocated only when listeners exist, and the same array instance
		/// goes to both the begin and end notifications.
		/// </summary>
		public static void Invoke<TArg>( DataObject obj, DataAction action, Action<TArg> handler, TArg arg )
		{
			if ( DataActionManager.HasListeners )
			{
				object[] args = new object[] { arg };

				DataActionManager.NotifyBeginInvoke( obj, action, args );
				handler( arg );
				DataActionManager.NotifyEndInvoke( obj, action, args );
			}
			else
				handler( arg );
		}

		public static void Invoke<TArg1, TArg2>( DataObject obj, DataAction action, Action<TArg1, TArg2> handler,
			TArg1 arg1, TArg2 arg2 )
		{
			if ( DataActionManager.HasListeners )
			{
				object[] args = new object[] { arg1, arg2 };

				DataActionManager.NotifyBeginInvoke( obj, action, args );
				handler( arg1, arg2 );
				DataActionManager.NotifyEndInvoke( obj, action, args );
			}
			else
				handler( arg1, arg2 );
		}

		public static void Invoke<TArg1, TArg2, TArg3>( DataObject obj, DataAction action, Action<TArg1, TArg2, TArg3> handler,
			TArg1 arg1, TArg2 arg2, TArg3 arg3 )
		{
			if ( DataActionManager.HasListeners )
			{
				object[] args = new object[] { arg1, arg2, arg3 };

				DataActionManager.NotifyBeginInvoke( obj, action, args );
				handler( arg1, arg2, arg3 );
				DataActionManager.NotifyEndInvoke( obj, action, args );
			}
			else
				handler( arg1, arg2, arg3 );
		}

		public static void Invoke<TArg1, TArg2, TArg3, TArg4>( DataObject obj, DataAction action, Action<TArg1, TArg2, TArg3, TArg4> handler,
			TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4 )
		{
			if ( DataActionManager.HasListeners )
			{
				object[] args = new object[] { arg1, arg2, arg3, arg4 };

				DataActionManager.NotifyBeginInvoke( obj, action, args );
				handler( arg1, arg2, arg3, arg4 );
				DataActionManager.NotifyEndInvoke( obj, action, args );
			}
			else
				handler( arg1, arg2, arg3, arg4 );
		}

		/// <summary>
		/// The caller's array is passed unchanged to the listeners and to the handler.
		/// </summary>
		public static void InvokeWithArgumentArray( DataObject obj, DataAction action, Action<DataObject, object[]> handler, object[] args )
		{
			if ( DataActionManager.HasListeners )
			{
				DataActionManager.NotifyBeginInvoke( obj, action, args );
				handler( obj, args );
				DataActionManager.NotifyEndInvoke( obj, action, args );
			}
			else
				handler( obj, args );
		}

		public static void InvokeWithArgumentArray( DataObject obj, DataAction action, Action<object[]> handler, object[] args )
		{
			if ( DataActionManager.HasListeners )
			{
				DataActionManager.NotifyBeginInvoke( obj, action, args );
				handler( args );
				DataActionManager.NotifyEndInvoke( obj, action, args );
			}
			else
				handler( args );
		}
		#endregion // Actions

		#region Reset

		/// <summary>
		/// No-op when the field is already null; otherwise the field is cleared first and
		/// NotifyReset decides whether anything is reported.
		/// </summary>
		public static void Reset<T>( DataProperty property, DataObject obj, ref T field )
			where T : class
		{
			if ( field != null )
			{
				var oldValue = field;
				field = null;

				NotifyReset( property, obj, oldValue );
			}
		}

		/// <summary>
		/// Same as the reference overload, for a nullable struct field: a field with no value is
		/// left alone.
		/// </summary>
		public static void Reset<T>( DataProperty property, DataObject obj, ref T? field )
			where T : struct
		{
			if ( field.HasValue )
			{
				var oldValue = field.Value;
				field = null;

				NotifyReset( property, obj, oldValue );
			}
		}

		#endregion // Reset

		#region ThrowX methods

		/// <summary>
		/// Every Throw method always throws. The non-void ones let a call stand where a value is
		/// expected but never return.
		/// </summary>
		public static void ThrowCannotSetCalculatedProperty( string propertyName )
		{
			throw new InvalidOperationException( SR.CannotSetCalculatedProperty( propertyName ) );
		}

		public static DataObject ThrowCannotSetCollectionProperty( string propertyName )
		{
			throw new InvalidOperationException( SR.CannotSetCollectionProperty( propertyName ) );
		}

		public static void ThrowCannotSetParentProperty( string propertyName )
		{
			throw new InvalidOperationException( SR.CannotSetParentProperty( propertyName ) );
		}

		public static void ThrowCannotSetParentPropertyProperty( string propertyName )
		{
            // Here the message is a format string filled in with the invariant culture, rather
            // than a message method taking the name.
            throw new InvalidOperationException( String.Format( CultureInfo.InvariantCulture, SR.CannotSetParentPropertyProperty, propertyName ) );
		}

		public static object ThrowCreateInstanceNotSupported( DataType type )
		{
			throw new InvalidOperationException( SR.CreateInstanceNotSupported( type.FullName ) );
		}

		public static void ThrowNoSuchProperty( string propertyName )
		{
			throw new InvalidOperationException( SR.PropertyDoesNotExist( propertyName ) );
		}

		public static void ThrowObjectAlreadyHasAParent( string propertyName )
		{
			throw new InvalidOperationException( SR.ObjectAlreadyHasAParent( propertyName ) );
		}

		public static void ThrowObjectDoesNotHaveParentOfExpectedType()
		{
			throw new InvalidOperationException( SR.ObjectDoesNotHaveParentOfExpectedType );
		}

		public static DataObject ThrowPropertyCannotBeNull( string propertyName )
		{
			throw new InvalidOperationException( SR.PropertyCannotBeNull( propertyName ) );
		}

		#endregion // ThrowX methods

		#region Helpers

		/// <summary>
		/// Reports a reset only when the removed value differs from the property's DefaultValue: if
		/// the field held 5 and the default is 5, nothing is raised. No typed callback is passed,
		/// so only the context, dependencies and events see the reset, with DefaultValue as the new
		/// value.
		/// </summary>
		internal static void NotifyReset( DataProperty property, DataObject obj, object oldValue )
		{
			if ( !DataObject.EqualValues<object>( property.DefaultValue, oldValue ) )
			{
				obj.NotifyValueWritten( property );
				NotifyValueSet( obj, property, oldValue, property.DefaultValue, null );
			}
		}

		/// <summary>
		/// A null or hidden property makes this return silently, even though callers have already
		/// called NotifyValueWritten. The end calls in finally run in the reverse order of the
		/// begin calls.
		/// </summary>
		internal static void NotifyValueSet<T>( DataObject obj, DataProperty property, T oldValue, T newValue, Action<T, T> propertyChanged )
		{
			if ( property == null || property.IsHidden )
				return;

			DataDependency[] dependencies = obj.BeginUpdateDependencies( out int lastAccessIndex );
			DataEventHandler[] handlers = DataEventManager.BeginRaiseEvent( obj );

			try
			{
				if ( obj.DataContext != null )
					obj.DataContext.NotifySetPropertyValue<T>( obj, property, oldValue, newValue );

				if ( dependencies != null )
					DataDependencyManager.UpdateDependencies( dependencies, lastAccessIndex, property.Name );

                if ( propertyChanged != null )
					propertyChanged( oldValue, newValue );

				if ( handlers != null )
					DataEventManager.Raise<DataPropertyChangedEventArgs>( handlers, obj, DataObject.PropertyChangedEvent, new DataPropertyChangedEventArgs( property, oldValue, newValue ) );
			}
			finally
			{
				DataEventManager.EndRaiseEvent( handlers );
				DataDependencyManager.EndUpdateDependencies( dependencies );
			}
		}

		/// <summary>
		/// Raised for calculated properties: no DataContext call is made, the old value is the
		/// expression's LastValue, and the new value is supplied lazily, so the expression is
		/// evaluated only if a handler reads NewValue.
		/// </summary>
		internal static void NotifyCalculatedValueSet<TObject, TValue>( DataObject obj, DataPropertyExpression<TObject, TValue> expression )
			where TObject : DataObject
		{
			DataDependency[] dependencies = obj.BeginUpdateDependencies( out int lastAccessIndex );
			DataEventHandler[] handlers = DataEventManager.BeginRaiseEvent( obj );

			try
			{
				if ( dependencies != null )
					DataDependencyManager.UpdateDependencies( dependencies, lastAccessIndex, expression.Property.Name );

				if ( handlers != null )
					DataEventManager.Raise<DataPropertyChangedEventArgs>( handlers, obj, DataObject.PropertyChangedEvent, new DataPropertyChangedEventArgs( expression.Property, expression.LastValue, ( ) => expression.EvaluateObject( ) ) );
			}
			finally
			{
				DataEventManager.EndRaiseEvent( handlers );
				DataDependencyManager.EndUpdateDependencies( dependencies );
			}
		}

		/// <summary>
		/// The old value is unparented before the new one is parented; if both are the same object,
		/// it is unset and then set again.
		/// </summary>
		internal static void SetObjectParent( DataObject parent, DataObject oldValue, DataObject newValue, DataProperty property )
		{
			if ( oldValue != null )
				oldValue.InvokeUnsetParent( parent );

			if ( newValue != null )
				newValue.InvokeSetParent( parent, property );
		}

		#endregion // Helpers

		#region Private vars

		/// <summary>
		/// Shared zero-length argument array passed by the zero-argument Invoke to
		/// DataActionManager.
		/// </summary>
		private static readonly object[] _EmptyArgs = new object[ 0 ];

		#endregion // Private vars
	}
}
