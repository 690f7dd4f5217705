/*
 * An area item that carries only a fixed caption, taken from the name passed to the constructor.
 */
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    internal class StringAreaItem : IAreaItemViewModel
    {
        public StringAreaItem(string name)
        {
            Caption = name;
        }

        public string Caption
        {
            get;
            private set;
        }
    }
}
