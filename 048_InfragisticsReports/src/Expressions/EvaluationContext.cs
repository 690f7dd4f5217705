/*
 * Holds the name lookup state shared by the parse-time and run-time contexts. The constructor
 * creates six root variables, one per scope token, in a case-insensitive dictionary, and each root
 * has a case-insensitive child dictionary that scoped variables are added to and read from. The
 * class also keeps functions grouped by name so overloads can coexist, plus global values with a
 * culture resolver, registered data sources and an expression cache. Subclasses decide how data
 * sources are added and which scopes an unqualified name belongs to.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    /// <summary>
    /// Exists to share common code between <see cref="ParseContext"/> and <see cref="RuntimeContext"/>
    /// </summary>
    internal abstract class EvaluationContext : IEvaluationContext
    {
        #region Constants

        /// <summary>
        /// RootTokens lists the six roots the constructor creates, so AddVariable and GetScopeItems
        /// can index InternalVariables for every scope they handle without a missing key.
        /// </summary>
        internal static class Tokens
        {
            internal const string Global = "Global";
            internal const string Variables = "Variables";
            internal const string Parameters = "Parameters";
            internal const string DataSources = "DataSources";
            internal const string Fields = "Fields";
            internal const string Parent = "Parent";

            internal const string TotalPages = "TotalPages";
            internal const string CurrentPage = "CurrentPage";
            internal const string ExecutionStartTime = "ExecutionStartTime";
            internal const string ExecutionEndTime = "ExecutionEndTime";
            internal const string ExecutionTime = "ExecutionTime";
            internal const string UserId = "UserId";
            internal const string Culture = "Culture";
            internal const string CurrentDataContext = "CurrentDataContext";

            internal static readonly string[] RootTokens = new [] { Global, Variables, Parameters, DataSources, Fields, Parent };
        }

        #endregion Constants

        internal EvaluationContext()
        {
            // OrdinalIgnoreCase makes "fields" and "Fields" find the same root.
            InternalVariables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);

            foreach( string root in Tokens.RootTokens )
                InternalVariables.Add( root, new Variable{ Name = root, Children = new Dictionary<string, Variable>( StringComparer.OrdinalIgnoreCase ) } );


            // Globals gets a culture resolver from the start, so Culture and
            // CurrentLocalizableItem have an object to work with.
            Globals = new Globals { CultureResolver = new CultureResolver(null) };
            // Function names are compared ignoring case, and each name maps to a collection so
            // several overloads can share one name.
            Functions = new Dictionary<string, ICollection<FunctionCall>>(StringComparer.OrdinalIgnoreCase);
            DataSources = new List<DataSource>();
            ExpressionCache = new ExpressionCache();
        }

        #region Members

        public abstract void AddDataSource(DataSource dataSource);

        public abstract IEnumerable<ContextScope> GetContextScopes(string unqualifiedIdentifier);

        #endregion // Members

        #region Public Properties


        public IEnumerable<Variable> Variables
        {
            // Yields only the six root variables; scoped variables are reached through each root's
            // Children.
            get { return InternalVariables.Values; }
        }

        public Globals Globals { get; protected set; }

        public IDictionary<string, ICollection<FunctionCall>> Functions { get; protected set; }

        public IParserCache ParseCache { get; set; }

        public IExpressionCache ExpressionCache { get; set; }

        public bool IsParsing { get; set; }

        public bool IsInPostProcessingStep { get; set; }

        #endregion // Public Properties


        #region Internal Properties

        protected Dictionary<string, Variable> InternalVariables { get; set; }

        protected ICollection<DataSource> DataSources { get; set; }

        #endregion // Internal Properties


        #region Public Methods

        /// <summary>
        /// Assigning through the indexer means a name already in the scope, compared ignoring case,
        /// replaces the earlier variable instead of throwing; scopes not listed are ignored without
        /// error.
        /// </summary>
        public virtual void AddVariable(ContextScope contextScope, Variable variable)
        {
            switch (contextScope)
            {
                case ContextScope.Global:
                    InternalVariables[Tokens.Global].Children[variable.Name] = variable;
                    break;
                case ContextScope.Variables:
                    InternalVariables[Tokens.Variables].Children[variable.Name] = variable;
                    break;
                case ContextScope.Parameters:
                    InternalVariables[Tokens.Parameters].Children[variable.Name] = variable;
                    break;
                case ContextScope.DataSources:
                    InternalVariables[Tokens.DataSources].Children[variable.Name] = variable;
                    break;
                case ContextScope.Fields:
                    InternalVariables[Tokens.Fields].Children[variable.Name] = variable;
                    break;
                case ContextScope.Parent:
                    InternalVariables[Tokens.Parent].Children[variable.Name] = variable;
                    break;
                default:
                    // Should not be here
                    break;
            }
        }

        /// <summary>
        /// Variables without a scope go into the Variables root.
        /// </summary>
        public virtual void AddVariable(Variable variable)
        {
            AddVariable(ContextScope.Variables, variable);
        }

        /// <summary>
        /// Creates the list on the first call for a name, then appends; adding the same call twice
        /// stores it twice.
        /// </summary>
        public virtual void AddFunction(FunctionCall functionCall)
        {
            string name = functionCall.Name;
            ICollection<FunctionCall> functions;
            if (!Functions.TryGetValue( name, out functions))
                Functions[name] = functions = new List<FunctionCall>();
            functions.Add(functionCall);
        }

        /// <summary>
        /// Returns the live child dictionary, so changes the caller makes show up in the context; a
        /// scope not listed gets a new empty dictionary that is not stored.
        /// </summary>
        public virtual IDictionary<string, Variable> GetScopeItems(ContextScope contextScope)
        {
            switch ( contextScope)
            {
                case ContextScope.Global:
                    return InternalVariables[Tokens.Global].Children;
                case ContextScope.Variables:
                    return InternalVariables[Tokens.Variables].Children;
                case ContextScope.Parameters:
                    return InternalVariables[Tokens.Parameters].Children;
                case ContextScope.DataSources:
                    return InternalVariables[Tokens.DataSources].Children;
                case ContextScope.Fields:
                    return InternalVariables[Tokens.Fields].Children;
                case ContextScope.Parent:
                    return InternalVariables[Tokens.Parent].Children;
                default:
                    // Should not be here
                    return new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase); 
            }
        }

        /// <summary>
        /// Write-only: hands the item to the culture resolver, whose Culture is what
        /// Globals.Culture returns.
        /// </summary>
        public ILocalizableItem CurrentLocalizableItem
        {
            set { Globals.CultureResolver.CurrentItem = value; }
        }


        #endregion // Public Methods
    }
}
