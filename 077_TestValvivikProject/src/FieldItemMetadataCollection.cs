/*
 * Groups the fields of one row in an ObservableCollection. The constructor creates it, so Fields
 * starts empty rather than null.
 */
using System.Collections.ObjectModel;

namespace TestValvivikProject
{
    public class FieldItemMetadataCollection
    {
        #region Fields

        private ObservableCollection<FieldItemMetadata> _fields;

        #endregion Fields

        #region Properties

        public ObservableCollection<FieldItemMetadata> Fields
        {
            get
            {
                return _fields;
            }

            // The setter raises no notification, so bindings do not see a whole collection being
            // replaced, only items added to or removed from it.
            set
            {
                _fields = value;
            }
        }

        #endregion Properties

        #region Construtor
        public FieldItemMetadataCollection()
        {
            Fields = new ObservableCollection<FieldItemMetadata>();
        }
        #endregion  Construtor

    }
}
