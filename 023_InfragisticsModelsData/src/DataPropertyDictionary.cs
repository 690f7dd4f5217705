using System;


namespace Infragistics.Models.Data
{
	/// <summary>
	/// Represents a dictionary that is shared between instances of the same <see cref="DataType"/> to conserve memory. This type is used by the internal implementation of the data layer and is not intended for external use.
	/// </summary>
	internal static class DataPropertyDictionary
	{
		#region Constant and Static Variables

		private static readonly DataProperty _EmptySlot = new DataProperty(); // only used as a pointer.

		#endregion // Constant and Static Variables

		#region Static Methods

		#region HasValue

		public static bool HasValue( DataProperty property )
		{
			return property != null && !ReferenceEquals( property, _EmptySlot );
		} 

		#endregion // HasValue

		#region Contains

		public static bool Contains<T>( DataObject obj, DataProperty property, DataPropertyValue<T>[] entries )
		{
			// Need to lock access to property values to avoid internal corruption
			// by additions and re-allocations to values array.
			lock ( obj )
			{
				if ( entries != null )
				{
					// For example, GlobalIndex 10 in a table of 4 starts at slot 2, then probes 3,
					// 0, 1.
					int index = property.GlobalIndex % entries.Length;

					// if the global index represents the property, we've got ourselves a winner.
					if ( Object.ReferenceEquals( entries[ index ].Property, property ) )
						return true;

					// otherwise, we've distributed the properties over various buckets, sequentially. Have to go look for a match.
					bool retested = false;

					// The retested flag allows one wrap to index 0, so a full table with no null
					// key still ends after at most two passes.
					while ( true )
					{
						ref DataPropertyValue<T> entry = ref entries[ index ];

						// search list for property value, the list terminates when an empty value is returned.
						DataProperty key = entry.Property;

						if ( key == null )
							return false;

						if ( Object.ReferenceEquals( key, property ) )
							return true;

						index += 1;

						if ( index == entries.Length )
						{
							// loop the index around to the start.
							if ( retested )
								break;

							index = 0;
							retested = true;
						}
					}
				}

				return false;
			}
		} 

		#endregion // Contains

		#region Remove

		public static bool Remove<T>( DataObject obj, DataProperty property, ref DataPropertyValue<T>[] entries, out T oldValue )
		{
			// Need to lock access to property values to avoid internal corruption
			// by additions and re-allocations to values array.
			lock ( obj )
			{
				if ( entries != null )
				{
					int index = property.GlobalIndex % entries.Length;

					// if the global index represents the property, we've got ourselves a winner.
					if ( Object.ReferenceEquals( entries[ index ].Property, property ) )
					{
						oldValue = entries[ index ].Value;
						// The slot is tombstoned, not nulled, so later entries in the same probe
						// chain stay reachable.
						entries[ index ].Property = _EmptySlot;
						entries[ index ].Value = default( T );
						// we can remove the parent because this is the owner property
						InvokeUnsetParent( property, oldValue, obj );
						return true;
					}

					// otherwise, we've distributed the properties over various buckets, sequentially. Have to go look for a match.
					bool retested = false;

					while ( true )
					{
						ref DataPropertyValue<T> entry = ref entries[ index ];

						// search list for property value, the list terminates when an empty value is returned.
						DataProperty key = entry.Property;

						if ( key == null )
						{
							oldValue = default( T );
							return false;
						}

						if ( Object.ReferenceEquals( key, property ) )
						{
							oldValue = entry.Value;
							entry.Property = _EmptySlot;
							entry.Value = default( T );
							InvokeUnsetParent( property, oldValue, obj );
							return true;
						}

						index += 1;

						if ( index == entries.Length )
						{
							// loop the index around to the start.
							if ( retested )
								break;

							index = 0;
							retested = true;
						}
					}
				}
			}

			oldValue = default( T );
			return false;
		} 

		#endregion // Remove

		#region Set

		public static bool SetValue<T>( DataObject obj, DataProperty property, T value, ref DataPropertyValue<T>[] entries, out T oldValue )
		{
			// Need to lock access to property values to avoid internal corruption
			// by additions and re-allocations to values array.
			lock ( obj )
			{
				// A value equal to the default is never stored, so an object with only default
				// values keeps a null table.
				if ( entries == null )
				{
					// retrieve default value - simple object so don't set the parents for the simple value.
					oldValue = (T)property.DefaultValue;
					
					// no need to add - this is the same as the default value.
					if ( DataObject.EqualValues<T>( value, oldValue ) )
						return false;

					InvokeSetParent( property, value, obj );

					entries = new DataPropertyValue<T>[_GrowBySize];

					// first in queue because we had no properties.
					int index = property.GlobalIndex % entries.Length;
					entries[ index ] = new DataPropertyValue<T>( property, value );
					return true;
				}
				else
				{
					// property may exist in queue already.
					int index = property.GlobalIndex % entries.Length;
					// At most _GrowBySize slots are probed from the home slot before the table
					// grows, which keeps probe chains short.
					int i = 0;
					int vacant = -1;
					DataProperty key = entries[ index ].Property;

					while ( true )
					{
						// The first tombstone on the chain is remembered and reused only once the
						// chain ends without finding the property.
						if ( key == null )
						{
							oldValue = (T)property.DefaultValue;
							
							// no need to add if the default value is being set and there is no existing value for the property
							if ( DataObject.EqualValues<T>( value, oldValue ) )
								return false;
							
							InvokeSetParent( property, value, obj );
							// found a vacant slot in the queue, or none exists yet, so add the
							// value now.
							if ( vacant >= 0 )
								index = vacant;
							entries[ index ].Set( property, value );
							// notify that there was a change - DefaultValue got replaced with value and we need to invalidate.
							return true;
						}
						else if ( ReferenceEquals( key, _EmptySlot ) )
						{
							if ( vacant < 0 )
								vacant = index;
						}
						else if ( Object.ReferenceEquals( key, property ) )
						{
							if ( !DataObject.EqualValues<T>( entries[ index ].Value, value ) )
							{
								// found existing slot - set the value to dev.
								oldValue = entries[ index ].Value;

								// set new parent first, then unparent the old. this is to try to avoid unnecessary property clean-up triggered 
								// by the ParentPropertyChanged method on the associated metadata that could happen in this flow.
								InvokeSetParent( property, value, obj );
								InvokeUnsetParent( property, oldValue, obj );

								entries[ index ].Set( property, value );
								return true;
							}
							else
							{
								// When nothing changes, oldValue is default(T), not the stored
								// value.
								oldValue = default( T );
								// no need to set an existing value of a property to the same value that already exists.
								return false;
							}
						}
						
						index += 1;

						// collision, loop around to beginning of array if index is beyond the end.
						if ( ++i >= _GrowBySize )
							break;

						if ( index == entries.Length )
							index = 0;
                        key = entries[ index ].Property;
					}

					// we'll only get this far if we didn't find a property slot at all.
					InvokeSetParent( property, value, obj );
					// Every probed slot was occupied by another property, so the table doubles to
					// make room.
					ExpandPropertyValuesArray( property, value, ref entries, out oldValue );

					return true;
				}
			}
		} 

		#endregion // Set

		#region TryGetValue

		public static bool TryGetValue<T>( DataObject obj, DataProperty property, DataPropertyValue<T>[] entries, out T value )
		{
			// Need to lock access to property values to avoid internal corruption
			// by additions and re-allocations to values array.
			lock ( obj )
			{
				if ( entries != null )
				{
					int index = property.GlobalIndex % entries.Length;

					// if the global index represents the property, we've got ourselves a winner.
					if ( Object.ReferenceEquals( entries[ index ].Property, property ) )
					{
						value = entries[ index ].Value;
						return true;
					}

					// otherwise, we've distributed the properties over various buckets, sequentially. Have to go look for a match.
					bool retested = false;

					while ( true )
					{
						ref DataPropertyValue<T> entry = ref entries[ index ];

						// search list for property value, the list terminates when an empty value is returned.
						DataProperty key = entry.Property;

						if ( key == null )
						{
							value = default( T );
							return false;
						}

						if ( Object.ReferenceEquals( key, property ) )
						{
							value = entry.Value;
							return true;
						}

						index += 1;

						if ( index == entries.Length )
						{
							// loop the index around to the start.
							if ( retested )
								break;

							index = 0;
							retested = true;
						}
					}
				}

				value = default( T );
				return false;
			}
		} 

		#endregion // TryGetValue

		#region Private methods

		private static void ExpandPropertyValuesArray<T>( DataProperty newProperty, T newValue, ref DataPropertyValue<T>[] entries, out T oldValue )
		{
			bool newProp = true;
			oldValue = default( T );

			// resize the array.
			DataPropertyValue<T>[] newEntries = new DataPropertyValue<T>[ entries.Length * 2 ];

			// set the value into the new array.
			int index = newProperty.GlobalIndex % newEntries.Length;
			// The new property goes in first at its home slot, so it never needs to probe.
			newEntries[ index ].Set( newProperty, newValue );

			// repopulate the new array with the existing, or redistribute and repopulate.
			for ( int i = 0; i < entries.Length; i++ )
			{
				ref DataPropertyValue<T> oldValue1 = ref entries[i];

				if ( oldValue1.Property != null )
				{
					// we wanted to replace the value of an existing, as opposed to set a new value.
					if ( Object.ReferenceEquals( oldValue1.Property, newProperty ) )
					{
						newProp = false;
						oldValue = oldValue1.Value;
					}
					else
					{
						index = oldValue1.Property.GlobalIndex % newEntries.Length;

						// deal with collisions - just seek to next available index.
						while ( true )
						{
							// found a vacant spot.
							if ( newEntries[ index ].Property == null )
							{
								// add back to new index.
								newEntries[ index ].Set( oldValue1.Property, oldValue1.Value );
								break;
							}

							index += 1;

							if ( index == newEntries.Length )
								index = 0;
						}
					}
				}
			}

			// replace the old entries with the new - old values should be released to GC.
			entries = newEntries;

			// new new property means the default value was replaced.
			if ( newProp )
				oldValue = (T)newProperty.DefaultValue;
		}

		private static void InvokeSetParent<T>( DataProperty property, T value, DataObject parent )
		{
			if ( property.IsParent )
				return;

			DataObject obj = value as DataObject;
			
			if ( obj != null && property.IsSetParent )
				obj.InvokeSetParent( parent, property );
		}

		private static void InvokeUnsetParent<T>( DataProperty property, T value, DataObject parent )
		{
			if ( property.IsParent )
				return;

			DataObject obj = value as DataObject;
			
			if ( obj != null && property.IsSetParent )
				obj.InvokeUnsetParent( parent );
		}

		#endregion // Private methods

		#endregion // Static Methods

		#region Private constants

		/// <summary>
		/// Initial table size, and the probe limit before SetValue grows the table.
		/// </summary>
		private const int _GrowBySize = 4;

		#endregion // Private constants
	}
}
