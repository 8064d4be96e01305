// Stand-in for the Janus WinForms button (Janus.Windows.EditControls.UIButton) and its visual
// style enumeration (Janus.Windows.UI.VisualStyle): a Windows Forms button, so that a form can
// take it as its OK or Cancel button; the visual style is kept, not drawn.
using System.Windows.Forms;

namespace Janus.Windows.UI
{
    public enum VisualStyle { Office2003 }
}

namespace Janus.Windows.EditControls
{
    public class UIButton : Button
    {
        public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }
    }
}
