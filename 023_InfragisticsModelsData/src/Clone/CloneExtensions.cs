/*
 * Cloning extensions for DataObject. Each overload picks a CloneWriter and delegates to its Clone;
 * the private subclasses change only which properties are skipped.
 */
using System;

namespace Infragistics.Models.Data.Clone
{
	public static class CloneExtensions
	{
		public static T Clone<T>(this T source) where T : DataObject
		{
			return Clone(source, false);
		}

		/// <summary>
		/// Passing false uses the plain writer, and true uses a writer that keeps the uuid
		/// extension property.
		/// </summary>
		public static T Clone<T>(this T source, bool cloneUuid) where T : DataObject
		{
			return Clone(source, cloneUuid ? new WithUuidCloneWriter() : new CloneWriter());
		}

		public static T Clone<T>(this T source, bool cloneUuid, params DataProperty[] ignoredProperties) where T : DataObject
		{
			return Clone(source, new IgnorePropertyCloneWriter(cloneUuid, ignoredProperties));
		}

		public static T Clone<T>(this T source, CloneWriter writer) where T : DataObject
		{
			return writer.Clone(source);
		}

		private class WithUuidCloneWriter : CloneWriter
		{
			protected override bool IgnoreProperty(DataProperty property, CloneRuleMetadata rules)
			{
				// A property is skipped only when the base would skip it and it is not the uuid
				// property.
				return base.IgnoreProperty(property, rules) && property != DataId.UuidExtensionProperty;
			}
		}

		private class IgnorePropertyCloneWriter : CloneWriter
		{
			private readonly bool _includeUuid;
			private readonly DataProperty[] _ignoredProperties;

			public IgnorePropertyCloneWriter(bool cloneUuid, DataProperty[] ignoredProperties)
			{
				_includeUuid = cloneUuid;
				_ignoredProperties = ignoredProperties;
			}

			protected override bool IgnoreProperty(DataProperty property, CloneRuleMetadata rules)
			{
				// Listed properties are always skipped. Otherwise the base decides, except that
				// the uuid is kept when cloneUuid is true. With cloneUuid false and an empty list,
				// this matches the base.
				return Array.IndexOf(_ignoredProperties, property) != -1 || (base.IgnoreProperty(property, rules) && (!_includeUuid || property != DataId.UuidExtensionProperty));
			}
		}
	}
}
