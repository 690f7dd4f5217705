/*
 * Pairs a data property with a proxy object as a value type. Two references are equal only when
 * both parts match: the objects through DataObject.EqualValues and the properties by identity.
 */
using System;

namespace Infragistics.Models.Data
{
    public struct DataProxyReference
    {
        private readonly DataProperty _property;
        /// <summary>
        /// This field is not readonly because the Object setter replaces it; since this is a
        /// struct, setting it on a copy leaves other copies unchanged.
        /// </summary>
        private IDataProxy _object;
        
		public DataProxyReference(DataProperty property, IDataProxy obj)
        {
            _property = property;
            _object = obj;
        }
        
		public DataProperty Property
        {
            get
            {
                return _property;
            }
        }

        public IDataProxy Object
        {
            get
            {
                return _object;
            }
            set
            {
                _object = value;
            }
        }

        public static bool operator ==(DataProxyReference proxyReference1, DataProxyReference proxyReference2)
        {
            // Casting to object forces a reference comparison of the two properties, so no ==
            // overload on DataProperty is used.
            return (DataObject.EqualValues(proxyReference1._object, proxyReference2._object) && 
					(object)proxyReference1._property == (object)proxyReference2._property);
        }

        public static bool operator !=(DataProxyReference proxyReference1, DataProxyReference proxyReference2)
        {
            return !(proxyReference1 == proxyReference2);
        }

        public override bool Equals(object obj)
        {
            if (obj is DataProxyReference)
            {
                DataProxyReference proxyRef = (DataProxyReference)obj;
                return (this == proxyRef);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Adds the two hashes, and a null part adds nothing; a reference with both parts null
            // hashes to 0.
            int code = 0;

            if (_object != null)
            {
                code += _object.GetHashCode();
            }

            if (_property != null)
            {
                code += _property.GetHashCode();
            }

            return code;
        }
    }
}
