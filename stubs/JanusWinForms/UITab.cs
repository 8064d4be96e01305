// Stand-in for the Janus WinForms tab control (Janus.Windows.UI.Tab), as the login dialog of
// 002_SyteLioServerAccess uses it: a container whose pages are child controls. It draws no tab
// strip (the dialog hides its tabs with ShowTabs = false); the visual style is kept, not drawn.
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public enum TabVisualStyle { VS2005 }

    public class UITab : Control, ISupportInitialize
    {
        public UITab()
        {
            TabPages = new UITabPageCollection(this);
        }

        public bool ShowTabs { get; set; }

        public TabVisualStyle VisualStyle { get; set; }

        public UITabPageCollection TabPages { get; private set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>The pages of a UITab: each is one of its child controls.</summary>
    public class UITabPageCollection
    {
        private readonly UITab owner_;

        internal UITabPageCollection(UITab owner)
        {
            owner_ = owner;
        }

        public void AddRange(UITabPage[] pages)
        {
            foreach (UITabPage page in pages) {
                if (!owner_.Controls.Contains(page)) {
                    owner_.Controls.Add(page);
                }
            }
        }
    }

    public class UITabPage : Panel
    {
    }
}
