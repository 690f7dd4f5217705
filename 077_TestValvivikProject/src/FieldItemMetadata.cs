/*
 * Describes one named field of a row. It holds the field's value as text, together with a type tag
 * and a nullable sort flag. Each setter raises PropertyChanged only on a real change, so a bound
 * cell refreshes when Value is replaced.
 */
using System;

namespace TestValvivikProject
{
    public class FieldItemMetadata : BaseNotifyPropertyChanged
    {
        #region Field

        private String _name;
        private FieldType _type;
        private String _value;
        private Boolean? _canSort;
        #endregion Field

        #region Properties
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;

                    RaisePropertyChanged("Name");
                }
            }
        }

        public FieldType Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;

                    RaisePropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Value stays a string whatever Type says. Readers such as the converters parse it
        /// themselves, so it must hold text they accept.
        /// </summary>
        public String Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value != value)
                {
                    _value = value;

                    RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// CanSort has three states. Null is distinct from false, and a change between them raises
        /// the event.
        /// </summary>
        public Boolean? CanSort
        {
            get
            {
                return _canSort;
            }
            set
            {
                if (_canSort != value)
                {
                    _canSort = value;

                    RaisePropertyChanged("CanSort");
                }
            }
        }
        #endregion Properties
    }
}
