/*
 * Applies report bindings to bindable items. Each binding's source text is parsed once and the
 * parse result is kept on the binding. The result is evaluated, and the value is written to the
 * member path named by the binding's target, walking a dot-separated chain of fields and
 * properties by reflection. Before the last member is written, a value of a different type is
 * converted, optionally using a format string read from a related report item. In that format case
 * the value is also recorded among the item's binding values. A null value resets the member to a
 * default instead of storing null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Infragistics.Reports.Expressions;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    [EngineService(typeof(IBindingManager))]
    internal sealed class BindingManager : ServiceModelFacade<IBindingManager>, IBindingManager
    {
        /// <summary>
        /// Held for a whole ResolveBindings pass. It also covers _memberInfoCache, whose only
        /// reader and writer is called inside that pass, and the culture resolver's current item,
        /// which the pass sets and then clears.
        /// </summary>
        private readonly object gate = new object();

        /// <summary>
        /// Maps each type to its member names and the first MemberInfo found for each name. A name
        /// with no match is stored as null, so misses are cached too.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<string, MemberInfo>> _memberInfoCache;

        /// <summary>
        /// The first generic argument of every generic public static property on DataBuiltInTypes.
        /// IsDragonSerializable uses this list to decide which computed values get a type name.
        /// </summary>
        private static readonly Type[] DragonBasicTypes = typeof(DataBuiltInTypes).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty)
            .Where(ppt => ppt.PropertyType.IsGenericType)
            .Select(ppt => ppt.PropertyType.GetGenericArguments()[0])
            .ToArray();

        [ImportingConstructor]
        public BindingManager(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
            this._memberInfoCache = new Dictionary<Type, Dictionary<string, MemberInfo>>();
        }

        /// <summary>
        /// Resolve the <see cref="P:Infragistics.Reports.Report.Bindings" /> for this instance
        /// </summary>
        /// <param name="item">Item to resolve bindings for.</param>
        /// <returns>
        /// True if there were any postprocessing bindings.
        /// </returns>
        public bool ResolveBindings(IBindable item)
        {
            // Full pass: every binding of the item is evaluated and written.
            return ResolveBindings(item, false);
        }

        /// <summary>
        /// Resolve the <see cref="P:Infragistics.Reports.Report.Bindings" /> for this instance
        /// </summary>
        /// <param name="item">Item to resolve bindings for.</param>
        /// <param name="onlyPostProcessingBindings">Do not process the binding to index 1 if not marked for postprocessing.</param>
        /// <returns>
        /// True if there were any postprocessing bindings.
        /// </returns>
        public bool ResolveBindings(IBindable item, bool onlyPostProcessingBindings)
        {
            DataContract.NotNull(item, "item");

            // Ends true when any binding's parsed expression requires post processing. In both
            // modes every such binding passes the filter below, so the result does not depend on
            // onlyPostProcessingBindings. A true result means a later call with that flag set
            // would apply at least one binding.
            bool requiresSecondPassBindings = false;

            lock (this.gate)
            {
                var bindings = item.Bindings;

                // The culture resolver sees this item as current while its expressions are
                // evaluated.
                SetLocalizableItem(item as ILocalizableItem);

                foreach (var binding in bindings)
                {
                    var parseResult = ParseSourceExpression(binding);

                    // With the flag false, every binding is applied. With it true, only bindings
                    // whose expression requires post processing are applied.
                    if (onlyPostProcessingBindings == false || (parseResult.Expression != null && parseResult.Expression.RequiresPostProcessing))
                    {
                        requiresSecondPassBindings |= parseResult.Expression != null && parseResult.Expression.RequiresPostProcessing;

                        // A ContextExpression is never evaluated here and yields "#ERROR". Other
                        // expressions go through EvaluateExpression, which returns null when
                        // parsing reported errors; that null later resets the target member.
                        var processedValue = parseResult.Expression is ContextExpression ? "#ERROR" : EvaluateExpression(parseResult);

                        // If the expression should be again evaluated in a post processing step (such as aggregates) don't try resolving the target of the binding.
                        // When evaluated to a string "#ERROR" the expression was generally not valid and the error gets displayed:
                        if ((processedValue as string != "#ERROR" || onlyPostProcessingBindings == false))
                        {
                            // A target such as "Style.Foreground" gives two segments. Each segment
                            // is resolved against the type reached by the segment before it.
                            var members = ParseMembers(binding);

                            var currentType = item.GetType();
                            MemberInfo memberInfo = null;

                            object target = item;
                            for (int i = 0; i < members.Length; i++)
                            {
                                string member = members[i];
                                // For a target such as "Items[2]", the bracket split gives "Items"
                                // and "2". The member looked up is then "Items", and
                                // ProcessProperty passes "2" as the indexer argument.
                                var fields = binding.Target.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                                bool parameterized = fields.Length > 1;
                                member = parameterized ? fields[0] : member;
                                // Each segment is looked up again on the type that the previous
                                // segment's Process* call reported.
                                memberInfo = null;
                                if (memberInfo == null)
                                {
                                    memberInfo = GetMemberInfo(currentType, member);
                                    
                                    if (memberInfo == null)
                                    {
                                        // An unknown member ends the walk for this binding without
                                        // an error. Nothing is written, and the loop moves on to
                                        // the next binding.
                                        break;
                                    }
                                }

                                // Only fields and properties are handled. Any other member kind
                                // leaves target and currentType as they were before the loop
                                // reaches the next segment.
                                switch (memberInfo.MemberType)
                                {
                                    case MemberTypes.Field:
                                        {
                                            // Passing i and members.Length lets ProcessField tell
                                            // an intermediate segment, which moves target down the
                                            // chain, from the last segment, which writes
                                            // processedValue.
                                            this.ProcessField((FieldInfo)memberInfo, i, members.Length, item, binding, ref processedValue, ref target, out currentType);

                                            break;
                                        }
                                    case MemberTypes.Property:
                                        {
                                            this.ProcessProperty((PropertyInfo)memberInfo, i, members.Length, item, binding, ref processedValue, ref target, out currentType);

                                            break;
                                        }
                                }
                            }
                        }
                    }
                }

                // Clears the resolver's current item once all of this item's bindings are done.
                this.SetLocalizableItem(null);
            }

            return requiresSecondPassBindings;
        }

        /// <summary>
        /// Returns the format string for a bound property. As a side effect, it records the
        /// computed value among the report item's binding values. A non-empty format comes only
        /// from a ReportItem whose related item has a property of this name carrying
        /// FormatPropertyAttribute. Otherwise the result is string.Empty and nothing is recorded.
        /// The result is null when the named format property holds a non-string value.
        /// </summary>
        private static string GetFormat(IBindable item, Binding binding, string property, object processedValue)
        {
            var format = string.Empty;

            var reportItem = item as Infragistics.Reports.Instance.ReportItem;
            if (reportItem != null)
            {
                var relatedInstance = reportItem.RelatedReportItem;
                var relatedType = relatedInstance.GetType();

                bool lockTaken = false;
                FormatPropertyAttribute formatAttribute;
                try
                {
                    // FormatCache is static and shared by every instance, so it has its own lock
                    // separate from gate. The lock is released in finally only when it was
                    // actually taken.
                    System.Threading.Monitor.Enter(FormatCache, ref lockTaken);
                    // The cache is keyed by the related type and the property name. A missing
                    // attribute is not cached and is looked up again each time.
                    if (!FormatCache.TryGetValue(Tuple.Create(relatedType, property), out formatAttribute))
                    {
                        var propertyInfo = relatedType.GetProperty(property);
                        formatAttribute = null == propertyInfo ? null : propertyInfo.GetCustomAttributes(true/*inherit*/).FirstOrDefault(a => a is FormatPropertyAttribute) as FormatPropertyAttribute;

                        if (null != formatAttribute)
                        {
                            FormatCache[Tuple.Create(relatedType, property)] = formatAttribute;
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(FormatCache);
                    }
                }

                if (null != formatAttribute)
                {
                    // The attribute names another property on the related item whose current value
                    // is the format, so each instance can carry its own format.
                    var formatProperty = relatedInstance.GetType().GetProperty(formatAttribute.FormatPropertyName);

                    format = formatProperty.GetValue(relatedInstance, null) as string;

                    // look for an existing binding value and update it or add a new one
                    var calculatedType = processedValue == null ? null : processedValue.GetType();
                    // Only values whose runtime type is in DragonBasicTypes get a type name. For
                    // any other type, or for null, Type is stored empty and Value is stored null.
                    var typeName = calculatedType == null || !IsDragonSerializable(calculatedType)
                        ? string.Empty
                        : calculatedType.FullName;

                    // IConvertible values are stored as invariant-culture strings, so a double 1.5
                    // is stored as "1.5" whatever the report culture is. Other values are stored
                    // as they are.
                    var calculatedValue = string.IsNullOrEmpty(typeName)
                        ? null
                        : processedValue is IConvertible
                          ? System.Convert.ChangeType(processedValue, typeof(string), CultureInfo.InvariantCulture)
                          : processedValue;

                    var existingValues = ReportItemProperties.GetBindingValues(reportItem, true);

                    // Entries with this target name are removed before the new one is added, so
                    // re-evaluating a binding replaces its recorded value instead of adding a
                    // second one.
                    existingValues.RemoveWhere(bindingValue => bindingValue.Name == binding.Target);

                    existingValues.Add(new BindingValue
                    {
                        Name = binding.Target,
                        Type = typeName,
                        Value = calculatedValue
                    });
                }
            }

            return format;
        }

        private static bool IsDragonSerializable(Type type)
        {
            return type != null && DragonBasicTypes.Contains(type);
        }

        /// <summary>
        /// Resets a field when the bound value is null. A DataObject target with a data property of
        /// the same name gets that property's declared default. Otherwise a value type gets its
        /// zero value (for example 0 for int, false for bool), and a reference type gets null.
        /// </summary>
        private static void SetDefaultValue(object target, FieldInfo fieldInfo)
        {
            // With migration to the new Data model we need to find the related Data Property and than initialize it with its default value.
            if (!TrySetDragonDefaultValue(target, fieldInfo.Name))
            {
                // When the property is not found, use the default value of the type!
                object defaultValue = null;
                if (fieldInfo.FieldType.IsValueType)
                {
                    defaultValue = Activator.CreateInstance(fieldInfo.FieldType);
                }

                fieldInfo.SetValue(target, defaultValue);
            }
        }

        /// <summary>
        /// Returns false when the target is not a DataObject or its data type has no property of
        /// this name. The caller then falls back to the CLR default.
        /// </summary>
        private static bool TrySetDragonDefaultValue(object target, string memberName)
        {
            var dataObject = target as DataObject;
            if (dataObject != null)
            {
                var dataProperty = dataObject.GetDataType().GetProperty(memberName, true, false);
                if (dataProperty != null)
                {
                    dataProperty.SetValue(dataObject, dataProperty.DefaultValue);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same fallback as the field overload. The value is written through the property setter
        /// with no index arguments.
        /// </summary>
        private static void SetDefaultValue(object target, PropertyInfo propertyInfo)
        {
            // With migration to the new Data model we need to find the related Data Property and than initialize it with its default value.
            if (!TrySetDragonDefaultValue(target, propertyInfo.Name))
            {
                // When the property is not found, use the default value of the type!
                object defaultValue = null;
                if (propertyInfo.PropertyType.IsValueType)
                {
                    defaultValue = Activator.CreateInstance(propertyInfo.PropertyType);
                }

                propertyInfo.SetValue(target, defaultValue, null);
            }
        }

        /// <summary>
        /// "Style.Foreground" gives "Style" and "Foreground". Empty pieces from doubled or trailing
        /// dots are dropped. An empty target yields no segments, so nothing is written.
        /// </summary>
        private static string[] ParseMembers(Binding binding)
        {
            return binding.Target.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// For an intermediate segment, the field's current value becomes the new target. For the
        /// last segment, the value is converted if needed and then stored. The type output always
        /// reports the field type, which the caller uses to resolve the next segment.
        /// </summary>
        private void ProcessField(FieldInfo fieldInfo, int i, int count, IBindable item, Binding binding, ref object processedValue, ref object target, out Type type)
        {
            type = fieldInfo.FieldType;

            if (i < (count - 1))
            {
                target = fieldInfo.GetValue(target);
            }
            else
            {
                // Only an exact runtime type match skips conversion; a derived type still goes
                // through Convert. Convert returns the value unchanged for types it doesn't
                // handle.
                if ((null != processedValue) && (processedValue.GetType() != type))
                {
                    processedValue = Convert(type, processedValue, GetFormat(item, binding, fieldInfo.Name, processedValue));
                }

                // Null can come from evaluation or from a failed conversion. In both cases the
                // field is reset to a default rather than set to null.
                if (null == processedValue)
                {
                    SetDefaultValue(target, fieldInfo);
                    return;
                }

                fieldInfo.SetValue(target, type.Name.Equals("String") ? processedValue.ToString() : processedValue);
            }
        }

        /// <summary>
        /// Works like ProcessField but reads and writes through the property accessors. When the
        /// whole target contains brackets, the bracketed parts are passed as index arguments.
        /// </summary>
        private void ProcessProperty(PropertyInfo propertyInfo, int i, int count, IBindable item, Binding binding, ref object processedValue, ref object target, out Type type)
        {
            type = propertyInfo.PropertyType;

            string[] fields = binding.Target.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            bool parameterized = fields.Length > 1;
            if (i < (count - 1))
            {
                // The index arguments are the split parts after the first one, for example "2" for
                // "Items[2]". They are passed as strings, not converted to the indexer's parameter
                // types.
                target = propertyInfo.GetValue(target, parameterized ? fields.Skip(1).Cast<object>().ToArray() : null);
            }
            else
            {
                if ((null != processedValue) && (processedValue.GetType() != type))
                {
                    processedValue = Convert(type, processedValue, GetFormat(item, binding, propertyInfo.Name, processedValue));
                }

                if (null == processedValue)
                {
                    SetDefaultValue(target, propertyInfo);
                    return;
                }

                // The index arguments are passed as the same flat argument list that the getter
                // above uses.
                propertyInfo.SetValue(target, processedValue, parameterized ? fields.Skip(1).Cast<object>().ToArray() : null);
            }
        }

        /// <summary>
        /// Conditionaly sets the state of the localizable engine system.
        /// </summary>
        /// <param name="item">Context of the localizable engine system.</param>
        private void SetLocalizableItem(ILocalizableItem item)
        {
            // Without a culture resolver this does nothing, so binding still works when no
            // localization is set up.
            if (this.EvaluationContext.Globals.CultureResolver != null)
            {
                this.EvaluationContext.Globals.CultureResolver.CurrentItem = item;
            }
        }

        /// <summary>
        /// Turns a value into the target member's type. Enums are parsed by name, ignoring case.
        /// Strings are formatted with the report culture, and Boolean, Color, Measure and Thickness
        /// are built from the value's text. Any other type gets the value back unchanged. An
        /// ArgumentException or FormatException yields null, so the caller resets the member to its
        /// default.
        /// </summary>
        private object Convert(Type type, object value, string formatString)
        {
            try
            {
                var culture = this.EvaluationContext.Globals.Culture;

                if (type.IsEnum)
                {
                    return Enum.Parse(type, value.ToString(), true);
                }

                // The match is on the type's simple Name, so any type named Color, Measure or
                // Thickness takes these branches whatever its namespace.
                switch (type.Name)
                {
                    case "String":
                        {
                            if (!string.IsNullOrEmpty(formatString))
                            {
                                try
                                {
                                    // A format such as "N2" builds "{0:N2}", so 1234.5 becomes
                                    // "1,234.50" under an English culture. A malformed format
                                    // gives an empty string, which is still written, unlike the
                                    // null from a failed parse.
                                    return string.Format(culture, "{0:" + formatString + "}", value);
                                }
                                catch (FormatException)
                                {
                                    return string.Empty;
                                }
                            }

                            if (value is DateTime)
                            {
                                // Without a format, a date is passed the culture's date-time
                                // format info as provider, which gives that culture's general date
                                // and time pattern.
                                return ((DateTime)value).ToString(culture.DateTimeFormat);
                            }

                            return System.Convert.ToString(value, culture);
                        }
                    case "Boolean":
                        {
                            // bool.Parse accepts only "True" or "False" text, in any case and with
                            // surrounding white space. Anything else throws FormatException, and
                            // the result is null.
                            return bool.Parse(value.ToString());
                        }
                    case "Color":
                        {
                            return new Color(value.ToString());
                        }
                    case "Measure":
                        {
                            return new Measure(value.ToString());
                        }
                    case "Thickness":
                        {
                            return new Thickness(value.ToString());
                        }
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }

            return value;
        }

        /// <summary>
        /// The parse result is stored on the binding with Binding.SetExpression, so each binding's
        /// source is parsed once. Later passes, including the post-processing pass, reuse the
        /// stored result.
        /// </summary>
        private ParseResult ParseSourceExpression(Binding binding)
        {
            var result = Binding.GetExpression(binding) as ParseResult;

            if (result == null)
            {
                var parser = new ExpressionParser(this.EvaluationContext);
                result = parser.ParseExpression(binding.Source, false);

                Binding.SetExpression(binding, result);
            }

            return result;
        }

        /// <summary>
        /// Evaluates the expression in the parse result.
        /// </summary>
        /// <param name="parseResult">The result of the parsing.</param>
        /// <returns>The value produced by the evaluation of the expression.</returns>
        private object EvaluateExpression(ParseResult parseResult)
        {
            // Returns null when parsing reported any error or produced no expression.
            if (!parseResult.Errors.Any() && parseResult.Expression != null)
            {
                var result = this.ExpressionEvaluator.Evaluate(parseResult.Expression);

                return result.Value;
            }

            return null;
        }

        /// <summary>
        /// Two-level cache lookup. The first miss for a type creates its inner dictionary. A miss
        /// for a member stores the first result of GetMember, or null when there is none.
        /// GetMember(string) returns public members only, and when there are several of the same
        /// name only the first is kept.
        /// </summary>
        private MemberInfo GetMemberInfo(Type type, string member)
        {
            Dictionary<string, MemberInfo> dict;
            var hasType = this._memberInfoCache.TryGetValue(type, out dict);
            if (hasType)
            {
                MemberInfo mi;
                var hasMember = dict.TryGetValue(member, out mi);
                if (hasMember)
                {
                    return mi;
                }

                mi = type.GetMember(member).FirstOrDefault();
                dict.Add(member, mi);
            }
            else
            {
                var mi = type.GetMember(member).FirstOrDefault();
                dict = new Dictionary<string, MemberInfo> { { member, mi } };
                this._memberInfoCache.Add(type, dict);
            }

            return dict[member];
        }

        /// <summary>
        /// Shared by all instances and threads. GetFormat reads and writes it only while holding a
        /// lock on this dictionary.
        /// </summary>
        private static readonly Dictionary<Tuple<Type, string>, FormatPropertyAttribute> FormatCache = new Dictionary<Tuple<Type, string>, FormatPropertyAttribute>();
    }
}
