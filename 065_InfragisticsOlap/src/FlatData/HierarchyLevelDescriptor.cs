using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Provides a definition of a level in an aggregated value.
    /// </summary>
    public class HierarchyLevelDescriptor
    {
        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets the name of this level descriptor.
        /// </summary>
        public string LevelName { get; set; }

        /// <summary>
        /// Gets or sets the description of this level descriptor.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="LambdaExpression"/> that defines the aggregation for this level.
        /// </summary>
        public LambdaExpression LevelExpression { get; set; }

        /// <summary>
        /// Gets or sets a string that contains the path to where the aggregation for this level is executed at run time.
        /// </summary>
        public string LevelExpressionPath { get; set; }
        #endregion // Public
        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Gets the value of this level for the specified data item.
        /// </summary>
        /// <param name="instance"><see cref="Object"/> to read the level value from.</param>
        /// <returns>An <see cref="Object"/> that contains aggregated levels data for this <see cref="HierarchyLevelDescriptor"/>.</returns>
        public object GetDataFromInstance(object instance)
        {
            // A null item yields null without building or caching any expression.
            if (instance == null)
                return null;

            // The expression is built once, from the first non-null item's runtime type, and then
            // cached. Values are later read by member name on each item's own type, so other item
            // types work if they have the same member names.
            if (LevelExpression == null)
                LevelExpression = ResolveLambdaExpression(instance.GetType());

            return GetExpressionData(instance, LevelExpression.Body);
        }
        #endregion // Public

        #region Private

        private LambdaExpression ResolveLambdaExpression(Type dynamicType)
        {
            ParameterExpression p = Expression.Parameter(dynamicType, "dataObject");
            // A null path gives a constant LevelName, so every item falls under one value. An
            // empty path returns the item itself. A dotted path chains properties, so
            // "Address.City" reads dataObject.Address.City. A missing property throws
            // ArgumentException while building.
            if (LevelExpressionPath == null)
            {
                var constValue = Expression.Constant(LevelName);
                return Expression.Lambda(constValue, p);
            }
            if (LevelExpressionPath == String.Empty)
            {
                return Expression.Lambda(p, p);
            }
            var levelnames = LevelExpressionPath.Split('.');
            MemberExpression property = Expression.Property(p, levelnames[0]);
            for (int i = 1; i < levelnames.Length; i++)
            {
                property = Expression.Property(property, levelnames[i]);
            }
            LambdaExpression lambdaexpr = Expression.Lambda(property, p);
            return lambdaexpr;
        }

        /// <summary>
        /// Evaluates the tree by reflection instead of compiling it. Node types other than
        /// constant, member access, call, convert and parameter give null.
        /// </summary>
        private object GetExpressionData(object instance, Expression expression)
        {
            if (expression == null) return null;

            switch (expression.NodeType)
            {
                case ExpressionType.Constant:
                    return ((ConstantExpression) expression).Value;
                case ExpressionType.MemberAccess:
                {
                    MemberExpression me = (MemberExpression) expression;
                    if (me.Expression == null || me.Expression.NodeType == ExpressionType.Constant)
                    {
                        object owner = me.Expression == null ? null : ((ConstantExpression) me.Expression).Value;
                        FieldInfo fi = me.Member as FieldInfo;
                        return fi != null ? fi.GetValue(owner) : ((PropertyInfo) me.Member).GetValue(owner, null);
                    }

                    object target = GetExpressionData(instance, me.Expression);
                    // A null part of the path gives null instead of throwing.
                    if (target != null)
                    {
                        switch (me.Member.MemberType)
                        {
                            case MemberTypes.Field:
                                // The member is looked up by name on the target's runtime type,
                                // not on the type the expression was built for.
                                target = target.GetType().GetField(me.Member.Name).GetValue(target);
                                break;
                            case MemberTypes.Property:
                                target = target.GetType().GetProperty(me.Member.Name).GetValue(target, null);
                                break;
                            default:
                                throw new NotSupportedException();
                        }
                    }
                    return target;
                }
                case ExpressionType.Call:
                {
                    MethodCallExpression mce = (MethodCallExpression) expression;

                    object[] parameters = new object[mce.Arguments.Count];

                    for (int i = 0; i < parameters.Length; i++)
                    {
                        parameters[i] = GetExpressionData(instance, mce.Arguments[i]);
                    }
                    // For a static method there is no object expression, so the target is null and
                    // Invoke calls the method statically.
                    object target = GetExpressionData(instance, mce.Object);
                    return mce.Method.Invoke(target, parameters);
                }
                case ExpressionType.Convert:
                {
                    // The conversion is skipped, so the value keeps its original type. This lets
                    // lambdas that box to object still return the underlying value.
                    return GetExpressionData(instance, ((UnaryExpression) expression).Operand);
                }
                case ExpressionType.Parameter:
                {
                    // Every parameter node maps to the same item, so only single-parameter lambdas
                    // are evaluated meaningfully.
                    return instance;
                }
            }
            return null;
        }
        #endregion // Private
        #endregion // Methods
    }
}
