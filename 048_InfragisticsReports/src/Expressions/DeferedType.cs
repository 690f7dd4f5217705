/*
 * Records an expected type as data rather than as a resolved type. It holds either a type name as
 * a string or a flag meaning any numeric type. Instances come from the two factory methods, and
 * each factory sets one of those modes. A consumer tells the modes apart by IsSpecificType and
 * IsAnyNumericType before reading SpecificType. The built-in function declarations use
 * GetSpecificType for their parameter and return types.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal class DeferedType : IType
    {
        /// <summary>
        /// True only on instances built by GetSpecificType, and in that case SpecificType holds the
        /// requested name. The private setter leaves the factories here as the only place that
        /// assigns it.
        /// </summary>
        public bool IsSpecificType { get; private set; }

        /// <summary>
        /// The type name exactly as passed to GetSpecificType, such as "System.Boolean". It is
        /// stored as text and not looked up, so any string is kept as given. It is null on
        /// instances from GetAnyNumericType or from the parameterless constructor.
        /// </summary>
        public string SpecificType { get; private set; }

        /// <summary>
        /// Set only by GetAnyNumericType. Such instances name no type, so a consumer has to test
        /// this flag before relying on SpecificType.
        /// </summary>
        public bool IsAnyNumericType { get; private set; }

        public bool HasInternalErrors
        {
            get { throw new System.NotImplementedException(); }
        }

        public IType GenericType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IType DeclaringType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IType BaseType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IType> Interfaces
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IFieldInfo> Fields
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IPropertyInfo> Properties
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IMethodInfo> Constructors
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IMethodInfo> Getters
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IMethodInfo> Setters
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IMethodInfo> Methods
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<string> GenericParameters
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IType> GenericArguments
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string Name
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string Namespace
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string FullName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string TypeName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string FullyAssemblyQualifiedName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string ShortAssemblyQualifiedName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string ClassName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsInterface
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsNested
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsNestedPrivate
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsAbstract
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsNullable
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsValueType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsPrimitive
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsBasicType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsNumeric
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsEnum
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsArray
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsEnumerable
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsCollection
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsComparable
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsAnonymous
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IType CollectionContent
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IType> NestedTypes
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsGenericTypeInstance
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsGenericTypeDefinition
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsGenericType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IType MakeGeneric(params IType[] parameters)
        {
            throw new NotImplementedException();
        }

        public IType MakeGeneric(IEnumerable<IType> parameters)
        {
            throw new NotImplementedException();
        }

        public IType[] GetAllInterfaces()
        {
            throw new NotImplementedException();
        }

        public IFieldInfo[] GetAllFields()
        {
            throw new NotImplementedException();
        }

        public IPropertyInfo[] GetAllProperties()
        {
            throw new NotImplementedException();
        }

        public IMethodInfo[] GetAllMethods()
        {
            throw new NotImplementedException();
        }

        public IPropertyInfo GetProperty(string name)
        {
            throw new NotImplementedException();
        }

        public IFieldInfo GetField(string name)
        {
            throw new NotImplementedException();
        }

        public bool IsSubclassOf(IType type)
        {
            throw new NotImplementedException();
        }

        public bool Implements(IType interfaceType)
        {
            throw new NotImplementedException();
        }

        public bool IsAssignableFrom(IType type)
        {
            throw new NotImplementedException();
        }

        public bool IsValidEntityName(string entityName)
        {
            throw new NotImplementedException();
        }

        public bool Equals(IType type)
        {
            throw new NotImplementedException();
        }

        public bool Equals(Type type)
        {
            throw new NotImplementedException();
        }

        public TypeCode GetTypeCode(IType type)
        {
            throw new NotImplementedException();
        }

        public Type ToType()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds an instance in specific-type mode: IsSpecificType is true, SpecificType is the
        /// given string, and IsAnyNumericType stays false. Each call returns a new object, so the
        /// IfFunctionCall constructor, for example, ends up with three separate instances for
        /// "System.Object".
        /// </summary>
        internal static DeferedType GetSpecificType(string type)
        {
            return new DeferedType
            {
                IsSpecificType = true,
                SpecificType = type,
            };
        }


        /// <summary>
        /// Builds an instance in any-numeric mode: IsAnyNumericType is true, IsSpecificType is
        /// false and SpecificType is null. The two flags are therefore never both true on an
        /// instance made by either factory.
        /// </summary>
        internal static DeferedType GetAnyNumericType()
        {
            return new DeferedType
            {
                IsAnyNumericType = true,
            };
        }
    }
}
