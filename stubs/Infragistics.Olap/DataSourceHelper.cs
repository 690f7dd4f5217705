// Stands in for the OLAP core's flat-data access helper: reads the records and public properties
// of the list a flat-data source is given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using Infragistics.Olap.FlatData;

namespace Infragistics.Olap.DataSources
{
    internal class DataSourceHelper
    {
        private readonly IList _list;
        private PropertyInfo[] _properties;
        private IList<string> _memberNames;

        public DataSourceHelper(IEnumerable itemsSource)
        {
            _list = itemsSource as IList;
            if (_list == null)
            {
                throw new DataSourceDoesNotSupportIListException();
            }
            this.CachedType = GetItemType(_list);
        }

        /// <summary>
        /// The type of the records: the list's element type, or else the type of its first record.
        /// </summary>
        public Type CachedType { get; private set; }

        public int TotalRecordCount
        {
            get { return _list.Count; }
        }

        public object GetRecord(int index)
        {
            return _list[index];
        }

        /// <summary>
        /// Names of members the cube metadata asks for. Those that the record type does not have as
        /// properties are read as dynamic members of the records (DynamicObject and the like).
        /// </summary>
        public IList<string> MemberNames
        {
            get { return _memberNames; }
            set
            {
                _memberNames = value;
                _properties = null;
            }
        }

        public PropertyInfo[] GetDataProperties()
        {
            if (_properties == null)
            {
                List<PropertyInfo> properties = this.CachedType == null
                    ? new List<PropertyInfo>()
                    : this.CachedType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
                if (_memberNames != null && this.CachedType != null && typeof(IDynamicMetaObjectProvider).IsAssignableFrom(this.CachedType))
                {
                    foreach (string name in _memberNames)
                    {
                        if (!string.IsNullOrEmpty(name) && !properties.Any(p => p.Name == name))
                        {
                            properties.Add(new DynamicMemberPropertyInfo(this.CachedType, name));
                        }
                    }
                }
                _properties = properties.ToArray();
            }
            return _properties;
        }

        public PropertyInfo GetProperty(string name)
        {
            return this.GetDataProperties().FirstOrDefault(p => p.Name == name) ?? this.CachedType.GetProperty(name);
        }

        private static Type GetItemType(IList list)
        {
            Type listInterface = list.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>));
            if (listInterface != null && listInterface.GetGenericArguments()[0] != typeof(object))
            {
                return listInterface.GetGenericArguments()[0];
            }
            return list.Count > 0 && list[0] != null ? list[0].GetType() : null;
        }
    }

    /// <summary>
    /// A member of dynamic records (read through the C# dynamic binder), shown as a property.
    /// </summary>
    internal sealed class DynamicMemberPropertyInfo : PropertyInfo
    {
        private readonly Type _declaringType;
        private readonly string _name;
        private readonly CallSite<Func<CallSite, object, object>> _site;

        public DynamicMemberPropertyInfo(Type declaringType, string name)
        {
            _declaringType = declaringType;
            _name = name;
            _site = CallSite<Func<CallSite, object, object>>.Create(
                Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
                    Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, name, declaringType,
                    new[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
        }

        public override string Name { get { return _name; } }
        public override Type DeclaringType { get { return _declaringType; } }
        public override Type ReflectedType { get { return _declaringType; } }
        public override Type PropertyType { get { return typeof(object); } }
        public override PropertyAttributes Attributes { get { return PropertyAttributes.None; } }
        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return false; } }

        public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
        {
            return obj == null ? null : _site.Target(_site, obj);
        }

        public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override MethodInfo[] GetAccessors(bool nonPublic) { return new MethodInfo[0]; }
        public override MethodInfo GetGetMethod(bool nonPublic) { return null; }
        public override MethodInfo GetSetMethod(bool nonPublic) { return null; }
        public override ParameterInfo[] GetIndexParameters() { return new ParameterInfo[0]; }
        public override object[] GetCustomAttributes(bool inherit) { return new object[0]; }
        public override object[] GetCustomAttributes(Type attributeType, bool inherit) { return new object[0]; }
        public override bool IsDefined(Type attributeType, bool inherit) { return false; }
    }
}
