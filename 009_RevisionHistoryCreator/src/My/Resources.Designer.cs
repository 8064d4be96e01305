// My.Resources of the VB project (its generated Resources module): the icon and images in
// Resources.resx, which are blank placeholders for the missing art.
namespace Revision_History_Creator.My.Resources
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Revision_History_Creator.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon RevHst
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("RevHst"); }
        }

        internal static global::System.Drawing.Bitmap icon_exit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_exit"); }
        }

        internal static global::System.Drawing.Bitmap icon_options
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_options"); }
        }

        internal static global::System.Drawing.Bitmap icon_help
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_help"); }
        }

        internal static global::System.Drawing.Bitmap _27
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_27"); }
        }

        internal static global::System.Drawing.Bitmap SuccessIcon_48_grn
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SuccessIcon_48_grn"); }
        }

        internal static global::System.Drawing.Bitmap RevHst_icon_512
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RevHst_icon_512"); }
        }
    }
}
