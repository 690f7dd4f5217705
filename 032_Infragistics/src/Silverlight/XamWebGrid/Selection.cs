/*
 * Defines a public Selection class that holds no state and has only an empty constructor.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Infragistics.Silverlight.XamWebGrid
{
    public class Selection
    {
        public Selection()
        {
        }
    }
}
