/*
 * Produces report rows by reflection: it loads the configured type, builds arguments from the data
 * source's parameters, then calls a constructor or a named static or instance method and turns the
 * return value into an enumerable. An argument comes from the parameter values given at
 * construction when its value refers to Parameters, or from a quoted literal converted to the
 * declared type. A null result becomes an empty list, a single value a one-item list, and a
 * collection of basic values a list of BasicTypeWrapper items. The limited Execute overload
 * streams from the full one and stops after the requested count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine.Data
{
    /// <summary>
	/// Provides data from object data source. 
    /// </summary>
    internal class ObjectDataProvider : IReportDataProvider
    {
		#region Members

		#region Constants

		/// <summary>
		/// Type.FullName of the open IEnumerable&lt;T&gt; definition; comparing generic definitions
		/// against it detects IEnumerable&lt;T&gt; for any T.
		/// </summary>
		private const string EnumerableInterfaceName = "System.Collections.Generic.IEnumerable`1";

		#endregion //Constants

		#region Private

		/// <summary>
		/// Names the type, method and parameters to invoke; read again on each Execute.
		/// </summary>
		private ObjectDataSource _objectDataSource;
        private IDictionary<string, object> _parameterValues;

		#endregion //Private

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectDataProvider"/> class.
		/// </summary>
		/// <param name="objectDataSource">The object data source.</param>
		public ObjectDataProvider( ObjectDataSource objectDataSource )
		{
			this._objectDataSource = objectDataSource;
			// Starts empty, so arguments that refer to Parameters resolve to null.
			this._parameterValues = new Dictionary<string, object>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectDataProvider"/> class.
		/// </summary>
		/// <param name="objectDataSource">The object data source.</param>
		/// <param name="parameterValues">The parameter values.</param>
		public ObjectDataProvider( ObjectDataSource objectDataSource, IDictionary<string, object> parameterValues )
        {
            this._objectDataSource = objectDataSource;
            // Must be non-null whenever a parameter value refers to Parameters, since
            // GetArgumentValue looks names up in it.
            this._parameterValues = parameterValues;
        }

		#endregion //Constructor

		#region Base class overrides

		#region Execute

		/// <summary>
		/// Reads data from a <see cref="ObjectDataSource"/> and returns it along with the count of the records.
		/// </summary>
		/// <returns>Data for the given data source.</returns>
		public IEnumerable Execute()
		{
			Type type = TypesHelper.LoadType(this._objectDataSource.InvocationType);
			if (type == null)
			{
				throw new EngineDataException(SR.CouldNotFindInformationForTypeErrorMsg(this._objectDataSource.InvocationType));
			}
			// Arguments and their types come from the same parameter order, so index i in both
			// arrays describes one parameter, and a null argument still keeps its declared type
			// for matching.
			object[] arguments = (from param in this._objectDataSource.Parameters
						 select GetArgumentValue(param.Name, param.Type, param.Value, this._parameterValues)).ToArray();
			Type[] argumentsTypes = (from param in this._objectDataSource.Parameters
						 select TypesHelper.GetBasicType(param.Type)).ToArray();
			// For example "Ns.Repo::GetItems(System.Int32)" yields "GetItems".
			string methodName = TrimInvocationMethod(this._objectDataSource.InvocationMethod);
			object result;
			// ".ctor" constructs the type itself with the arguments, and the new object is the
			// result.
			if (methodName == ".ctor")
			{
				// Constructor taking the given arguments
				ConstructorInfo constructorInfo = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, argumentsTypes, null);
				result = constructorInfo.Invoke(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, arguments, CultureInfo.CurrentCulture);
			}
			else
			{
				// Searches static and instance, public and non-public methods whose parameter
				// types exactly match the built types.
				MethodInfo methodInfo = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, argumentsTypes, null);
				if (methodInfo == null)
				{
					throw new EngineDataException(SR.CouldNotFindMethodForTypeErrorMsg(methodName, this._objectDataSource.InvocationType));
				}
				// Static methods run without an object; instance methods need one built by a
				// parameterless constructor.
				if (methodInfo.IsStatic)
				{
					result = methodInfo.Invoke(null, arguments);
				}
				else
				{
					// Parameter-less constructor info for instance class
					ConstructorInfo constructorInfo = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { }, null);
					if (constructorInfo == null)
					{
						throw new EngineDataException(SR.ParameterlessConstructorMissingErrorMsg(this._objectDataSource.InvocationType));
					}
					// A new object is created on every Execute, used for this one call and not
					// kept.
					object instance = constructorInfo.Invoke(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { }, CultureInfo.CurrentCulture);
					result = methodInfo.Invoke(instance, arguments);
				}
			}

			// A null return gives callers an empty sequence instead of null.
			if (result == null)
				return new List<object>();

			// Anything not implementing IEnumerable<T>, or counted as basic by TypesHelper, is
			// treated as one row.
			if (!IsEnumerable(result.GetType()))
				result = WrapIntoList(result);

			// Collections whose element type TypesHelper counts as basic are rewrapped so each
			// value sits in a wrapper's Data.
			if (IsCollectionOfBasicType(result.GetType()))
				result = BuildBasicTypeWrapper(result as IEnumerable);

			return result as IEnumerable;
		}


        /// <summary>
        /// Reads data from a <see cref="ObjectDataSource"/> and returns it along with the count of the records.
        /// </summary>
        /// <param name="recordsToFetch">Maximum records to fetch</param>
        /// <returns>Data for the given data source.</returns>
		public IEnumerable Execute(long recordsToFetch)
        {
            // Being an iterator, nothing runs until enumeration starts, and each enumeration calls
            // Execute() again.
            foreach (var item in Execute())
            {
                // For recordsToFetch 2 two items are yielded and the third stops the loop; zero or
                // negative yields none. The test runs after the next item is fetched, so one extra
                // item is read from the source.
                if (recordsToFetch <= 0)
                    yield break;
                recordsToFetch--;
                yield return item;
            }
        }
        #endregion // Execute

        #region ParameterNamesInQuery

        public IEnumerable<string> ParameterNamesInQuery
        {
            // A new empty list on each read.
            get { return new List<string>(); }
        }

        #endregion // ParameterNamesInQuery

        #region ItemInfo
        public DataItemTypeInfo ItemInfo
        {
            // No item type information is supplied.
            get { return null; }
        }
        #endregion
        #endregion // Base class overrides    

        #region Methods 

        #region Private Methods

		#region TrimInvocationMethod

		private static string TrimInvocationMethod(string invocationMethod)
		{
			int startIndex = invocationMethod.IndexOf("::", StringComparison.CurrentCulture);
			if (startIndex < 0)
			{
				return null;
			}
			// Skips the colons: in "A.B::Load(x)" "::" is at 3, so the name starts at 5, "(" is at
			// 9 and Substring(5, 4) gives "Load". Without "::" or "(" the result is null.
			startIndex += 2;
			int endIndex = invocationMethod.IndexOf("(", startIndex, StringComparison.CurrentCulture);
			if (endIndex < 0)
			{
				return null;
			}
			return invocationMethod.Substring(startIndex, endIndex - startIndex);
		}

		#endregion //TrimInvocationMethod

		#region GetArgumentValue

		private static object GetArgumentValue(string argumentName, string type, string value, IDictionary<string, object> parameterValues)
		{
			// The supplied value is looked up by the argument name, not by the text after the
			// prefix.
			if (value.StartsWith("=Parameters.", StringComparison.CurrentCulture))
			{
				if (parameterValues.ContainsKey(argumentName))
				{
					var retVal = parameterValues[argumentName];
					// Null, or a value whose runtime full name already equals the declared type,
					// passes through unconverted.
					if (retVal == null || retVal.GetType().FullName == type)
						return retVal;

					// Other values are formatted with the invariant culture and reparsed as the
					// declared type.
					string strParamValue = string.Format(CultureInfo.InvariantCulture, "{0}", retVal);
					return TypesHelper.GetValue(type, strParamValue);
				}
			}
			else if (value.StartsWith("=\"", StringComparison.CurrentCulture))
			{
				// Drops the leading =" and the last character: =\"abc\" gives abc, which
				// ParseLiteral processes before conversion.
				string result = StringHelper.ParseLiteral(value.Substring(2, value.Length - 3));
				return TypesHelper.GetValue(type, result);
			}
			// Any other form, and a Parameters reference with no entry, gives a null argument.
			return null;
		}

		#endregion // GetArgumentValue

		#region IsEnumerable
		private static bool IsEnumerable(Type type)
		{
			// Basic types count as single values even if they implement IEnumerable<T>.
			if (TypesHelper.IsBasicType(type.FullName))
				return false;

			if (type.FullName == EnumerableInterfaceName)
				return true;

			// True if the runtime type implements IEnumerable<T> for any T.
			return type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition().FullName == EnumerableInterfaceName);
		}
		#endregion //IsEnumerable

		#region WrapIntoList

		private static IEnumerable WrapIntoList(object result)
		{
            Type listType = typeof(List<>);
            // The element type is the result's runtime type, so the one item keeps its exact type.
            Type genericListType = listType.MakeGenericType(result.GetType());
            IList resultList = Activator.CreateInstance(genericListType) as IList;
            if (resultList == null)
            {
                return null;
            }
            resultList.Add(result);
			return resultList;
		}

		#endregion //WrapIntoList
		
		#region BuildBasicTypeWrapper
		private static object BuildBasicTypeWrapper(IEnumerable enumerable)
		{
			var wrappersList = new List<BasicTypeWrapper>();
			foreach (object o in enumerable)
			{
				// Each element, null included, gets its own wrapper in source order.
				wrappersList.Add(new BasicTypeWrapper {Data = o});
			}
			return wrappersList;
		}
		#endregion // BuildBasicTypeWrapper

		#region IsCollectionOfBasicType

		private static bool IsCollectionOfBasicType(Type type)
		{
			// Only a generic definition named IEnumerable`1 takes this branch; concrete result
			// types take the else branch.
			if (type.FullName == EnumerableInterfaceName && type.IsGenericTypeDefinition)
			{
				Type collectionParameterType = type.GetGenericArguments()[0];
				return TypesHelper.IsBasicType(collectionParameterType.FullName);
			}
			else
			{
				// Only the first IEnumerable<T> found is checked, so a type implementing several
				// is judged by that one's T.
				Type enumerableInterfaceType = type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition().FullName == EnumerableInterfaceName);
				if (enumerableInterfaceType == null)
				{
					return false;
				}

				Type collectionParameterType = enumerableInterfaceType.GetGenericArguments()[0];
				return TypesHelper.IsBasicType(collectionParameterType.FullName);
			}
		}

		#endregion // IsCollectionOfBasicType
		#endregion //Private Methods
		#endregion //Methods
	}
}
