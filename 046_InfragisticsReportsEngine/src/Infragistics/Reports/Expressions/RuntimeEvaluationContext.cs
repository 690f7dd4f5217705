/*
 * Evaluates report expressions against a stack of open data contexts. Callers push a context per
 * collection with OpenDataContext, move through it with SetCurrentItem and IncrementStep, and pop
 * it with CloseDataContext. Field lookups, cached values and the grouping-aware CurrentData all
 * read the top of that stack. The constructor registers globals, aggregate and reflected static
 * functions, and constants before any data source or parameter is added. BackupContext and
 * RestoreContext snapshot and trim or rebuild the stack. SaveInStorage and RestoreFromStorage
 * persist execution times and parameter values as XML through the report storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Xml.Linq;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
	using Parameter = Infragistics.Reports.Engine.Parameter;
    /// <summary>
    /// Reflection helpers that read members of arbitrary data items by name, used to pull field
    /// values out of collection items.
    /// </summary>
    internal static class ReflectionExtensions
    {
        /// <summary>
        /// Matches on the runtime type's namespace and simple name only, so a null item or any
        /// other type gives false.
        /// </summary>
        internal static bool IsGrouping(this object item)
        {
            if (item == null)
            {
                return false;
            }
            var itemType = item.GetType();
            return itemType.Namespace == "System.Linq" && itemType.Name == "Grouping";
        }

        /// <summary>
        /// An exact-case lookup runs first, and a case-insensitive lookup runs only if that finds
        /// nothing, so an exact match wins over members differing only in case. A null item yields
        /// an empty array instead of throwing.
        /// </summary>
        internal static MemberInfo[] GetMembers(this object item, string fieldName)
        {
            if (item == null)
            {
                return new MemberInfo[0];
            }
            var members = item.GetType().GetMember(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.GetProperty);
            if (!members.Any())
            {
                members = item.GetType().GetMember(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.GetProperty);
            }
            return members;
        }

        /// <summary>
        /// When no member matches, FirstOrDefault gives null and the GetValue extension below
        /// returns null for it, so a missing name reads as null rather than throwing.
        /// </summary>
        internal static object GetPropertyValue(this object obj, string propertyName)
        {
            return obj.GetMembers(propertyName).FirstOrDefault().GetValue(obj);
        }

        /// <summary>
        /// Only properties and fields produce a value; any other member kind, or a null member,
        /// returns null.
        /// </summary>
        internal static object GetValue(this MemberInfo member, object item)
        {
            var propertyInfo = member as PropertyInfo;
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(item, null);
            }
            var fieldInfo = member as FieldInfo;
            if (fieldInfo != null)
            {
                return fieldInfo.GetValue(item);
            }
            return null;
        }
    }

    /// <summary>
    /// Registered as the engine's IRuntimeEvaluationContext service and built through MEF's
    /// importing constructor.
    /// </summary>
    [EngineService(typeof(IRuntimeEvaluationContext))]
    internal sealed class RuntimeEvaluationContext : EvaluationContext, IRuntimeEvaluationContext
    {
        private const string ModuleName = "CONTEXT";
        private const string ExecutionStartEntry = "EXECUTIONSTART";
        private const string ExecutionEndEntry = "EXECUTIONEND";
        private const string ParametersEntry = "PARAMETERS";

        /// <summary>
        /// Static because it holds no per-instance state.
        /// </summary>
        private static readonly VariableSerializer SharedVariableSerializer = new VariableSerializer();

        /// <summary>
        /// Top of the stack is the innermost open data context; the parent link of each pushed
        /// context points to the one below it.
        /// </summary>
        private readonly Stack<IDataContext> dataContext = new Stack<IDataContext>();
        /// <summary>
        /// Keyed by expression.ToString(), so two expression objects with the same text share one
        /// evaluator.
        /// </summary>
        private readonly IDictionary<string, Func<IRuntimeEvaluationContext, object>> evaluatorsCache = new Dictionary<string, Func<IRuntimeEvaluationContext, object>>();

        [ImportingConstructor]
        internal RuntimeEvaluationContext(IServiceModelManager serviceModel)
        {
            DataContract.NotNull(serviceModel, "serviceModel");

            this.ServiceModel = serviceModel;
            this.ReportStorage = this.ServiceModel.GetService<IReportStorage, IRuntimeEvaluationContext>();
            this.Planner = this.ServiceModel.GetService<IPlanner, IRuntimeEvaluationContext>();
            // Registration runs in the constructor, so globals, functions and constants exist
            // before any data source or parameter is added.
            this.AddAllGlobals();
            this.AddAllFunctions();
            this.AddAllConstants();
        }

        public override void AddDataSource(DataSource dataSource)
        {
            this.DataSources.Add(dataSource);
            // Expects a "DataSources" entry in InternalVariables. The value is a lambda, so the
            // planner is asked for the data only when the variable is evaluated. Adding a second
            // source with the same name replaces the earlier child variable.
            this.InternalVariables["DataSources"].Children[dataSource.Name] = new Variable { Name = dataSource.Name, Children = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase), Value = () => this.Planner.GetDataSourceFor(dataSource) };
        }

        /// <summary>
        /// Returns every scope whose variable holds the identifier as a child. For example, a name
        /// found under both Global and Parameters yields both scopes. A name found nowhere falls
        /// back to Fields, so unknown bare identifiers are treated as data fields. Each scope
        /// variable's Name must parse as a ContextScope member.
        /// </summary>
        public override IEnumerable<ContextScope> GetContextScopes(string unqualifiedIdentifier)
        {
            var scopes = new List<ContextScope>();
            foreach (var variable in this.InternalVariables.Values.Where(variable => variable.Name != "DataSources"))
            {
                Variable child;
                if (variable.Children.TryGetValue(unqualifiedIdentifier, out child))
                {
                    scopes.Add((ContextScope)Enum.Parse(typeof(ContextScope), variable.Name, true));
                }
            }
            if (!scopes.Any())
            {
                scopes.Add(ContextScope.Fields);
            }
            return scopes;
        }

        public IDataProcessingScheme CurrentDataPlan
        {
            get
            {
                if (!this.dataContext.Any())
                {
                    return null;
                }
                return this.dataContext.Peek().DataPlan;
            }
        }

        /// <summary>
        /// While enumeration is running over an item that is a LINQ grouping, the grouping itself
        /// becomes the current data, so expressions inside a group see only that group's members.
        /// Before the start or after the end, the top context's whole collection is used.
        /// </summary>
        public IEnumerable CurrentData
        {
            get
            {
                // The first two tests short-circuit before CurrentItem is read. This prevents
                // endless recursion, because CurrentItem in turn reads CurrentData in exactly
                // those states.
                if (!this.EnumerationStarted || this.EnumerationFinished || !this.CurrentItem.IsGrouping())
                {
                    if (!this.dataContext.Any())
                    {
                        return null;
                    }
                    return this.dataContext.Peek().Collection;
                }
                return this.CurrentItem as IEnumerable;
            }
        }

        public bool EnumerationStarted
        {
            get
            {
                return this.dataContext.Any() && this.dataContext.Peek().EnumerationStarted;
            }
        }

        public bool EnumerationFinished
        {
            get
            {
                return this.dataContext.Any() && this.dataContext.Peek().EnumerationFinished;
            }
            // No-op with no open context. Any assignment resets the item index to 0, and setting
            // true also clears the current item; EnumerationStarted is left unchanged.
            set
            {
                if (this.dataContext.Any())
                {
                    this.dataContext.Peek().EnumerationFinished = value;
                    this.dataContext.Peek().CurrentItemIndex = 0;
                    if (value)
                    {
                        this.dataContext.Peek().CurrentItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Outside an active enumeration this previews the first element of the current data, or
        /// null for no data or an empty collection; during enumeration it is the item last passed
        /// to SetCurrentItem.
        /// </summary>
        public object CurrentItem
        {
            get
            {
                if (!this.EnumerationStarted || this.EnumerationFinished)
                {
                    if (this.CurrentData == null)
                    {
                        return null;
                    }
                    return this.CurrentData.Cast<object>().FirstOrDefault();
                }
                return this.dataContext.Peek().CurrentItem;
            }
        }

        public object ParentItem
        {
            get
            {
                if (!this.dataContext.Any() || this.dataContext.Peek().Parent == null)
                {
                    return null;
                }
                // Falls back to the first element of the parent collection when the parent has no
                // current item yet.
                return this.dataContext.Peek().Parent.CurrentItem ?? this.dataContext.Peek().Parent.Collection.Cast<object>().FirstOrDefault();
            }
        }

        public void AddParameter(Parameter parameter)
        {
            // Evaluated lazily, so it reflects the parameter's selection at evaluation time. Only
            // the first selected value is exposed, and null when nothing is selected.
            this.AddVariable(ContextScope.Parameters, new Variable { Name = parameter.Name, Value = () => parameter.SelectedValues != null ? parameter.SelectedValues.FirstOrDefault() : null });
        }

        public void OpenDataContext(IDataProcessingScheme dataPlan, IEnumerable collection)
        {
            // The object initializer reads CurrentDataContext before Push runs, so Parent is the
            // previously open context, or null at the outermost level.
            this.dataContext.Push(new DataContext { DataPlan = dataPlan, Collection = collection, Parent = this.CurrentDataContext });
        }

        /// <summary>
        /// Only the first call on a context marks it started and sets the index to 1; later calls
        /// change just the item, leaving the index to IncrementStep.
        /// </summary>
        public void SetCurrentItem(object collectionItem)
        {
            if (this.dataContext.Any())
            {
                this.dataContext.Peek().CurrentItem = collectionItem;
                if (!this.dataContext.Peek().EnumerationStarted)
                {
                    this.dataContext.Peek().EnumerationStarted = true;
                    this.dataContext.Peek().CurrentItemIndex = 1;
                }
            }
        }

        public void CloseDataContext()
        {
            // Closing with no open context fails this precondition.
            DataContract.Precondition(() => this.dataContext.Any(), string.Empty);
            // Detaches the parent link and marks the context finished before it leaves the stack.
            // These writes go to the context's own property rather than through the
            // EnumerationFinished setter above, so its CurrentItem and CurrentItemIndex are not
            // reset.
            this.dataContext.Peek().Parent = null;
            this.dataContext.Peek().EnumerationFinished = true;
            this.dataContext.Pop();
        }

        public int[] ProcessingStep
        {
            get
            {
                if (!this.dataContext.Any())
                {
                    // With no open context the step path is empty rather than null.
                    return new int[0];
                }
                return this.dataContext.Peek().Path.ToArray();
            }
        }

        public void IncrementStep()
        {
            if (this.dataContext.Any())
            {
                this.dataContext.Peek().CurrentItemIndex += 1;
            }
        }

        /// <summary>
        /// With no earlier snapshot, the whole stack is captured (top first, as Stack.ToArray
        /// orders it) and marked non-additive. Given an earlier snapshot, Reverse orders the stack
        /// bottom first and the earlier snapshot's count is skipped, leaving only the contexts
        /// pushed since. For example, a snapshot of 2 against a stack of A,B,C,D,E (E on top)
        /// yields C,D,E, marked additive. Only counts are compared, not identities.
        /// </summary>
        public IControlProcessorContext BackupContext(IControlProcessorContext context)
        {
            if (context == null)
            {
                return new ProcessorContext(this.dataContext.ToArray(), false);
            }
            return new ProcessorContext(this.dataContext.Reverse().Skip(context.Context.Length).ToArray(), true);
        }

        /// <summary>
        /// Additive snapshots are pushed in their bottom-to-top order, so C,D,E is rebuilt with E
        /// on top. A non-additive snapshot only pops down to its length, for example from five
        /// contexts to two, and never pushes anything back. A null context does nothing.
        /// </summary>
        public void RestoreContext(IControlProcessorContext context)
        {
            if (context != null)
            {
                if (context.Aditive)
                {
                    foreach (var element in context.Context)
                    {
                        this.dataContext.Push(element);
                    }
                }
                else
                {
                    while (this.dataContext.Count > context.Context.Length)
                    {
                        this.dataContext.Pop();
                    }
                }
            }
        }

        public void AddCachedEvaluator(object expression, Func<IRuntimeEvaluationContext, object> evaluator)
        {
            DataContract.NotNull(expression, "expression");
            // A later registration for the same expression text overwrites the earlier evaluator.
            this.evaluatorsCache[expression.ToString()] = evaluator;
        }

        public bool TryGetCachedEvaluator(object expression, out Func<IRuntimeEvaluationContext, object> evaluator)
        {
            DataContract.NotNull(expression, "expression");
            return this.evaluatorsCache.TryGetValue(expression.ToString(), out evaluator);
        }

        /// <summary>
        /// Stores the execution times and the whole Parameters variable tree under the CONTEXT
        /// module; RestoreFromStorage must read the same entry names.
        /// </summary>
        public void SaveInStorage()
        {
            this.ReportStorage.Save(ModuleName, ExecutionStartEntry, this.Globals.ExecutionStartTime);
            this.ReportStorage.Save(ModuleName, ExecutionEndEntry, this.Globals.ExecutionEndTime);
            this.ReportStorage.Save(ModuleName, ParametersEntry, this.InternalVariables["Parameters"], SharedVariableSerializer);
        }

        public void RestoreFromStorage()
        {
            this.Globals.ExecutionStartTime = this.ReportStorage.Restore<DateTime>(ModuleName, ExecutionStartEntry);
            this.Globals.ExecutionEndTime = this.ReportStorage.Restore<DateTime>(ModuleName, ExecutionEndEntry);
            // Replaces the Parameters scope with the deserialized tree, whose values come from the
            // stored text instead of from the live Parameter objects.
            this.InternalVariables["Parameters"] = this.ReportStorage.Restore<Variable>(ModuleName, ParametersEntry, SharedVariableSerializer);
        }

        public object GetValue(string fieldName, bool onParent, bool scaleUp)
        {
            if (this.dataContext.Any())
            {
                return this.dataContext.Peek().GetValue(fieldName, onParent, scaleUp);
            }
            // Field lookup needs an open data context; otherwise the field name is reported as
            // unknown.
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Unknown property: {0}", fieldName));
        }

        /// <summary>
        /// Values are cached on the top context, so they are silently dropped when none is open.
        /// They are not visible once that context is closed, because lookups then go to the new
        /// top.
        /// </summary>
        public void AddCachedValue(object expression, object value)
        {
            if (this.dataContext.Any())
            {
                this.dataContext.Peek().AddCachedValue(expression, value);
            }
        }

        public bool TryGetCachedValue(object expression, out object value)
        {
            if (this.dataContext.Any())
            {
                return this.dataContext.Peek().TryGetCachedValue(expression, out value);
            }
            value = null;
            return false;
        }

        private IServiceModelManager ServiceModel { get; set; }

        private IReportStorage ReportStorage { get; set; }

        private IPlanner Planner { get; set; }

        /// <summary>
        /// Renames the given objects in place and returns the same array.
        /// </summary>
        private static FunctionCall[] Rename(FunctionCall[] functions, string newName)
        {
            Array.ForEach(functions, function => function.Name = newName);
            return functions;
        }

        /// <summary>
        /// Each public static overload whose name is in the whitelist, compared case-insensitively,
        /// becomes its own internal function. Special-name methods such as property getters and
        /// operators are skipped, and only parameter names are recorded.
        /// </summary>
        private static FunctionCall[] GetStaticMethods(Type type, FunctionCategory category, params string[] whiteList)
        {
            return type.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(method => !method.IsSpecialName && whiteList.Contains(method.Name, StringComparer.OrdinalIgnoreCase)).Select(method => new CustomFunctionCall { Name = method.Name, FunctionType = FunctionType.Internal, Category = category, Parameters = method.GetParameters().Select(parameter => new Variable { Name = parameter.Name }).ToArray() }).Cast<FunctionCall>().ToArray();
        }

        private static FunctionCall[] GetStaticMethodsExcept(Type type, FunctionCategory category, params string[] blackList)
        {
            return type.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(method => !method.IsSpecialName && !blackList.Contains(method.Name, StringComparer.OrdinalIgnoreCase)).Select(method => new CustomFunctionCall { Name = method.Name, FunctionType = FunctionType.Internal, Category = category, Parameters = method.GetParameters().Select(parameter => new Variable { Name = parameter.Name }).ToArray() }).Cast<FunctionCall>().ToArray();
        }

        /// <summary>
        /// Matching public static properties and fields are wrapped in lambdas, so each evaluation
        /// reads the current value again.
        /// </summary>
        private static Variable[] GetStaticConstants(Type type, params string[] whiteList)
        {
            var properties = type.GetProperties(BindingFlags.Static | BindingFlags.Public).Where(property => !property.IsSpecialName && whiteList.Contains(property.Name, StringComparer.OrdinalIgnoreCase)).Select(property => new Variable { Name = property.Name, Value = () => property.GetValue(null, null) });
            var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public).Where(field => !field.IsSpecialName && whiteList.Contains(field.Name, StringComparer.OrdinalIgnoreCase)).Select(field => new Variable { Name = field.Name, Value = () => field.GetValue(null) });
            return properties.Union(fields).ToArray();
        }

        /// <summary>
        /// With an empty blacklist, as used for DateTime, every public static property and field is
        /// included. Because reads are lazy, a member like Now returns the time of evaluation.
        /// </summary>
        private static Variable[] GetStaticConstantsExcept(Type type, params string[] blackList)
        {
            var properties = type.GetProperties(BindingFlags.Static | BindingFlags.Public).Where(property => !property.IsSpecialName && !blackList.Contains(property.Name, StringComparer.OrdinalIgnoreCase)).Select(property => new Variable { Name = property.Name, Value = () => property.GetValue(null, null) });
            var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public).Where(field => !field.IsSpecialName && !blackList.Contains(field.Name, StringComparer.OrdinalIgnoreCase)).Select(field => new Variable { Name = field.Name, Value = () => field.GetValue(null) });
            return properties.Union(fields).ToArray();
        }

        /// <summary>
        /// Writes a variable tree as nested XML with the name, the value's assembly-qualified type,
        /// the value converted to text with the format provider, and its children. Values come back
        /// by converting that text to the recorded type.
        /// </summary>
        private class VariableSerializer : ISerializer<Variable>
        {
            private static readonly IFormatProvider FormatProvider = new BasicFormatProvider();

            public void Serialize(Stream stream, Variable value)
            {
                ToXml(value).Save(stream);
            }

            public Variable Deserialize(Stream stream)
            {
                return FromXml(XElement.Load(stream));
            }

            private static XElement ToXml(Variable variable)
            {
                // Value() is invoked up to three times here, and a null value is written with an
                // empty Type attribute.
                return new XElement("Variable",
                    new XAttribute("Name", variable.Name),
                    new XAttribute("Type", variable.Value == null || variable.Value() == null ? string.Empty : variable.Value().GetType().AssemblyQualifiedName),
                    new XAttribute("Value", variable.Value == null ? string.Empty : Convert.ToString(variable.Value(), FormatProvider)),
                    new XElement("Children", variable.Children == null ? Enumerable.Empty<XElement>() : variable.Children.Values.Select(ToXml)));
            }

            /// <summary>
            /// An empty or unresolvable type name leaves Value null. Otherwise each call to Value
            /// reconverts the stored text with Convert.ChangeType, which limits round trips to
            /// convertible types. ToDictionary throws if two children share a name, and uses a
            /// case-sensitive comparer.
            /// </summary>
            private static Variable FromXml(XElement xmlVariable)
            {
                var typeNames = xmlVariable.Attributes("Type").Select(a => a.Value).FirstOrDefault();
                var type = string.IsNullOrEmpty(typeNames) ? null : Type.GetType(typeNames);
                return new Variable
                {
                    Name = xmlVariable.Attributes("Name").Select(a => a.Value).FirstOrDefault(),
                    Value = type == null ? null : new Func<object>(() => Convert.ChangeType(xmlVariable.Attributes("Value").Select(a => a.Value).FirstOrDefault(), type, FormatProvider)),
                    Children = xmlVariable.Elements("Children").Elements("Variable").Select(FromXml).ToDictionary(v => v.Name, v => v)
                };
            }
        }

        /// <summary>
        /// Answers every format request with the invariant culture object, whatever format type is
        /// asked for.
        /// </summary>
        private class BasicFormatProvider : IFormatProvider
        {
            public object GetFormat(Type formatType)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        /// Every global is a lambda over Globals, so page numbers and times are read when an
        /// expression is evaluated, not when registered.
        /// </summary>
        private void AddAllGlobals()
        {
            this.AddVariable(ContextScope.Global, new Variable { Name = "Culture", Value = () => this.Globals.Culture });
            this.AddVariable(ContextScope.Global, new Variable { Name = "TotalPages", Value = () => this.Globals.TotalPages });
            this.AddVariable(ContextScope.Global, new Variable { Name = "CurrentPage", Value = () => this.Globals.CurrentPage });
            this.AddVariable(ContextScope.Global, new Variable { Name = "ExecutionStartTime", Value = () => this.Globals.ExecutionStartTime });
            this.AddVariable(ContextScope.Global, new Variable { Name = "ExecutionEndTime", Value = () => this.Globals.ExecutionEndTime });
            this.AddVariable(ContextScope.Global, new Variable { Name = "ExecutionTime", Value = () => this.Globals.ExecutionTime });
            this.AddVariable(ContextScope.Internal, new Variable { Name = "CurrentDataContext", Value = () => this.CurrentData });
        }

        private void AddAllFunctions()
        {
            // Aggregates over the current data.
            this.AddFunctions(
                new FirstFunctionCall(),
                new LastFunctionCall(),
                new AnyFunctionCall(),
                new AllFunctionCall(),
                new CountFunctionCall(),
                new CountIfFunctionCall(),
                new CountDistinctFunctionCall(),
                new SumFunctionCall(),
                new AverageFunctionCall(),
                new MinFunctionCall(),
                new MaxFunctionCall()
            );
            this.AddFunctions(
                new IsNullFunctionCall(),
                new IfFunctionCall(),
                new LikeFunctionCall()
            );
            // All public static Math methods except the listed ones; IEEERemainder is added next
            // under the name Remainder.
            this.AddFunctions(GetStaticMethodsExcept(typeof(Math), FunctionCategory.Math, "BigMul", "DivRem", "Truncate", "IEEERemainder"));
            this.AddFunctions(Rename(GetStaticMethods(typeof(Math), FunctionCategory.Math, "IEEERemainder"), "Remainder"));
            this.AddFunctions(GetStaticMethodsExcept(typeof(DateTime), FunctionCategory.Date, "ParseExact", "SpecifyKind", "TryParse"));
            this.AddFunctions(GetStaticMethods(typeof(string), FunctionCategory.String, "Format", "Compare", "IsNullOrEmpty"));
            // Only the first GetLanguage overload returned by reflection is registered.
            this.AddFunctions(GetStaticMethods(typeof(CultureResolver), FunctionCategory.Culture, "GetLanguage").Take(1).ToArray());
        }

        private void AddAllConstants()
        {
            // Adds only E and PI from Math, but every public static property and field of
            // DateTime.
            this.AddVariables(GetStaticConstants(typeof(Math), "E", "PI"));
            this.AddVariables(GetStaticConstantsExcept(typeof(DateTime)));
        }

        private void AddFunctions(params FunctionCall[] functions)
        {
            // Each signature of a function is registered separately, so overloads are resolved per
            // signature.
            Array.ForEach(functions, function => Array.ForEach(function.Signatures.ToArray(), this.AddFunction));
        }

        private void AddVariables(params Variable[] variables)
        {
            Array.ForEach(variables, this.AddVariable);
        }

        /// <summary>
        /// Top of the stack, or null when nothing is open; OpenDataContext uses it as the new
        /// context's parent.
        /// </summary>
        private IDataContext CurrentDataContext
        {
            get
            {
                if (!this.dataContext.Any())
                {
                    return null;
                }
                return this.dataContext.Peek();
            }
        }
    }
}
