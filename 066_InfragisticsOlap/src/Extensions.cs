/*
 * Provides helpers that turn a two-dimensional array into a list of rows and that build LINQ
 * expression trees to sort or group a queryable source of a dynamically generated type by one of
 * its properties. The expression helpers only compose expressions; nothing runs until a query
 * provider executes the resulting tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;

namespace Infragistics.Olap
{
    public static class Extensions
    {
        public static List<T[]> ToList<T>(this T[,] arrray)
        {
            List<T[]> list = new List<T[]>();
            // Dimension 0 gives the rows and dimension 1 the columns. A 2 by 3 array becomes a
            // list of two arrays of three elements, and an array with zero rows gives an empty
            // list.
            for (int i = 0; i < arrray.GetLength(0); i++)
            {
                T[] values = new T[arrray.GetLength(1)];
                for (int j = 0; j < arrray.GetLength(1); j++)
                {
                    values[j] = arrray[i,j];
                }
                list.Add(values);
            }
            return list;
        }
        


        public static Expression AddOrderBy(this Expression dataExpression, Type dynamicType, PropertyInfo prop, ListSortDirection direction)
        {
            // Builds the key selector dataObject => dataObject.Prop; prop must be a property of
            // dynamicType because it is looked up by name.
            ParameterExpression parameter = Expression.Parameter(dynamicType, "dataObject");
            MemberExpression property = Expression.Property(parameter, prop.Name);
            LambdaExpression lambda = Expression.Lambda(property, parameter);
            string methodName = "OrderBy";

            if (ListSortDirection.Descending == direction)
            {
                methodName = "OrderByDescending";
            }

            // Produces a call to Queryable.OrderBy or OrderByDescending with type arguments
            // dynamicType and the property type, so dataExpression must be an IQueryable of
            // dynamicType.
            MethodCallExpression orderByExpression = Expression.Call(typeof(Queryable),
            methodName, new Type[] { dynamicType, prop.PropertyType },
                dataExpression, lambda);

            return orderByExpression;
        }

        public static Expression AddGroupBy(this Expression dataExpression, Type dynamicType, PropertyInfo prop)
        {
            ParameterExpression parameter = Expression.Parameter(dynamicType, "dataObject");
            MemberExpression property = Expression.Property(parameter, prop.Name);
            LambdaExpression lambda = Expression.Lambda(property, parameter);
            string methodName = "GroupBy";

            
            // Calls Queryable.GroupBy the same way; the result is a queryable of groupings keyed
            // by the property value rather than a queryable of dynamicType itself.
            MethodCallExpression orderByExpression = Expression.Call(typeof(Queryable),
            methodName, new Type[] { dynamicType, prop.PropertyType },
                dataExpression, lambda);

            return orderByExpression;
        }

    }
}
