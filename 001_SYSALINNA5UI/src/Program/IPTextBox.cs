using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYSALIN.NA5.UI
{
    /// <summary>A text box for a dotted IPv4 address: it takes digits and dots only.</summary>
    public class IPTextBox : TextBox
    {
        protected virtual bool IsAllowed(char c)
        {
            return char.IsDigit(c) || c == '.';
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!e.Text.All(IsAllowed))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }
    }

    /// <summary>A text box for a wildcard address such as 10.0.*.*: digits, dots and '*'.</summary>
    public class WildcardIPTextBox : IPTextBox
    {
        protected override bool IsAllowed(char c)
        {
            return base.IsAllowed(c) || c == '*';
        }
    }
}
