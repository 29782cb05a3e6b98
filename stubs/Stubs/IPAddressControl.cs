// Stand-in for IPAddressControlLib's IPAddressControl, an IPv4 entry box served by no registry: a
// TextBox whose empty text reads "..." like the four empty fields of the real control.
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public bool AllowInternalTab { get; set; }

        public bool AutoHeight { get; set; }

        public override string Text
        {
            get { return base.Text.Length == 0 ? "..." : base.Text; }
            set { base.Text = value == "..." ? string.Empty : value; }
        }
    }
}
