using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Provides implementation for hierarchical strategy for building a <see cref="Hierarchy"/> in the target <see cref="System.Collections.IEnumerable"/>
    /// Could be initialized with a property name and a list of <see cref="HierarchyLevelDescriptor"/> or in a generic way with a typed property 
    /// </summary>
    public class HierarchyDescriptor
    {
        
        #region Storage
        /// <summary>
        /// Created once and never replaced. Levels are added through LevelDescriptors or the
        /// AddLevel extensions.
        /// </summary>
        private readonly List<HierarchyLevelDescriptor> _levelDescriptors;
        #endregion // Storage

        #region Ctors

        /// <summary>
        /// Creates a new instance of the HierarchyDescriptor.
        /// </summary>
        public HierarchyDescriptor()
        {
            _levelDescriptors = new List<HierarchyLevelDescriptor>();
        }

        #endregion // Ctors

        #region Constraints
        /// <summary>
        /// Gets the list of <see cref="HierarchyLevelDescriptor"/> instances that define the levels of this hierarchy.
        /// </summary>
        public List<HierarchyLevelDescriptor> LevelDescriptors
        {
            get
            {
                return _levelDescriptors;
            }
        }

        /// <summary>
        /// Gets and sets a string value with which LINQ dynamically acquires the data for the type. 
        /// </summary>
        public string SourcePropertyName { get; set; }
        #endregion 

        #region Public Props

        /// <summary>
        /// Gets a type of data supported by this <see cref="HierarchyDescriptor"/>
        /// </summary>       
        public System.Type AppliesToPropertiesOfType { get; set; }

        /// <summary>
        /// Gets or sets the name of the hierarchy.
        /// </summary>
        public string HierarchyName { get; set; }

        /// <summary>
        /// Gets or sets the caption of the hierarchy.
        /// </summary>
        public string HierarchyDisplayName { get; set; }
        #endregion
    }

    #region HierarchyDescriptor

    /// <summary>
    /// Provides an easy and dynamic implementation for hierarchical strategy for building an <see cref="Hierarchy"/> in the target <see cref="IEnumerable"/>.
    /// It can be initialized with an expression that specifies an <see cref="IEnumerable"/> property, such as a string property, a nested table, etc to extract columns and rows from.
    /// </summary>
    /// <typeparam name="T">Specifies the type of item for the LINQ expression.</typeparam>
    public sealed class HierarchyDescriptor<T> : HierarchyDescriptor
    {
        #region Ctors

        /// <summary>
        /// Creates a new <see cref="HierarchyDescriptor{T}"/> instance.
        /// </summary>
        /// <param name="propertyExpression">Name of the <see cref="IEnumerable"/>’s property to process.</param>
        /// <remarks>
        /// The following code examples show what should be the initialization expression for elements of different types;
        /// <code>HierarchyDescriptor&lt;string&gt; hParser = new HierarchyDescriptor&lt;string&gt;( ( str ) => str );    // for one-dimensional enumerable items</code>
        /// <code>HierarchyDescriptor&lt;Employee&gt; hParserEmloyee = new HierarchyDescriptor&lt;Employee&gt;( ( item ) => item.Name );	// for the string property of the object in an one-dimensional enumerable item</code>
        /// <code>HierarchyDescriptor&lt;Employee&gt; hParserEmloyee = new HierarchyDescriptor&lt;Employee&gt;( ( item ) => item.Filter.Description );    // for the string property of the object in an one-dimensional enumerable item</code>
        /// <code>HierarchyDescriptor&lt;Project&gt; hParserEmloyee = new HierarchyDescriptor&lt;Project&gt;( ( item ) => item.Employees );    // for the nested IEnumerable property, which allows to work with hierarchies as rows and columns</code>
        /// </remarks>
        public HierarchyDescriptor(System.Linq.Expressions.Expression<System.Func<T, object>> propertyExpression)
        {
            // A null expression leaves SourcePropertyName unset.
            if (propertyExpression != null)
            {

                // The body must be a direct member access such as item => item.Name. Method calls
                // and other expressions throw.
                System.Linq.Expressions.MemberExpression member = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
                if (member == null)
                    throw new System.ArgumentException("LambdaExpression with property access is expected.");

                // Fields are rejected, so only properties can be used.
                if (member.Member.MemberType != System.Reflection.MemberTypes.Property)
                    throw new System.ArgumentException("MemberExpression with member type of MemberTypes.Property is expected.");

                // The property must be declared on T itself. A property inherited from a base
                // class of T is rejected.
                if (member.Member.DeclaringType != typeof(T))
                    throw new System.ArgumentException("The declaring type of the property does not match the type of the generic parameter of this instance.");

                // Only the property name is kept; the expression itself is not stored.
                SourcePropertyName = member.Member.Name;
            }
        }
        #endregion // Ctors

        #region Properties

        #region Public

        /// <summary>
        /// Gets a type of <see cref="HierarchyDescriptor{T}"/>.
        /// </summary>
        public System.Type OriginDataType
        {
            get { return typeof(T); }
        }
        #endregion // Public
        #endregion // Properties
    }
    #endregion

    #region HierarchyDescriptor extensions

    /// <summary>
    /// Provides extension methods to a <see cref="HierarchyDescriptor"/>.
    /// </summary>
    public static class HiearachyExtensions
    {
        /// <summary>
        /// Adds a level to this <see cref="HierarchyDescriptor{T}"/>.
        /// </summary>
        /// <param name="hierarhyDescriptor"><see cref="HierarchyDescriptor{T}"/> to add a level to.</param>
        /// <param name="expr"><see cref="System.Linq.Expressions.Expression{T}"/> used to define a level.</param>
        /// <param name="levelName">Name of the level.</param>
        public static void AddLevel<T>(this HierarchyDescriptor<T> hierarhyDescriptor, System.Linq.Expressions.Expression<System.Func<T, object>> expr, string levelName)
        {
            // T is fixed by the descriptor, so no type check is needed here.
            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor { LevelName = levelName, LevelExpression = expr };         
            // Levels are appended in call order, and duplicate level names are not checked.
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        /// <summary>
        /// Adds a level to this <see cref="HierarchyDescriptor"/>.
        /// </summary>
        /// <param name="hierarhyDescriptor"><see cref="HierarchyDescriptor"/> to add a level to.</param>
        /// <param name="expr"><see cref="System.Linq.Expressions.Expression{T}"/> used to define a level.</param>
        /// <param name="levelName">Name of the level.</param>
        public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor, System.Linq.Expressions.Expression<System.Func<T, object>> expr, string levelName)
        {
            // AppliesToPropertiesOfType must be set to exactly T first. A null value or a base or
            // derived type throws.
            if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof(T))
            {
                throw new ArgumentException("The type assigned to HierarchyDescriptor.AppliesToPropertiesOfType does not match the generic type parameter.");
            }
            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor { LevelName = levelName, LevelExpression = expr };
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }
    }
    #endregion

}
