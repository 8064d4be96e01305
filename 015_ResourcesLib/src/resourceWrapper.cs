/*
 * Publishes the library's embedded resources and two settings values as public static read-only
 * properties, so other assemblies can use them without touching the internal generated Resources
 * class. Each getter forwards to Resources, whose shared ResourceManager is created on first use
 * and then looks the entry up by name using the culture held in Resources.Culture. No value is
 * cached here, so every read repeats the lookup.
 */
namespace ResourcesLib
{
    /// <summary>
    /// This wrapper class uses the resources of this library to create static properties
    /// so that consuming assemblies can call static properties instead of calling resource functions
    /// </summary>
    public static class resourceWrapper
    {
        /// <summary>
        /// Being const, this value and kVersionDescription are copied into consuming assemblies at
        /// compile time, so changing them only shows up after those assemblies are rebuilt.
        /// </summary>
        public const string kVersion = "1.2.0.6";

        public const string kVersionDescription = "b";

        #region XSLT

        /// <summary>
        /// String getters return ResourceManager.GetString results, which are null when no entry
        /// with that name exists for the culture chain, so callers should expect null after a
        /// resource is renamed or removed.
        /// </summary>
        public static string authoring2experedoc
        {
            get
            {
                return ResourcesLib.Properties.Resources.authoring2experedoc;
            }
        }

        public static string authoring2erl
        {
            get
            {
                return ResourcesLib.Properties.Resources.authoring2erl;
            }
        }

        public static string authoring2html
        {
            get
            {
                return ResourcesLib.Properties.Resources.authoring2html;
            }
        }

        public static string ImpactReport
        {
            get
            {
                return ResourcesLib.Properties.Resources.ImpactReport;
            }
        }

        public static string RulesToErl
        {
            get
            {
                return ResourcesLib.Properties.Resources.RulesToErl;
            }
        }
        #endregion
        #region KEY_STRING
        public static string ApplyOutputFormats
        {
            get
            {
                return ResourcesLib.Properties.Resources.ApplyOutputFormats;
            }
        }

        public static string OutlineScope
        {
            get
            {
                return ResourcesLib.Properties.Resources.OutlineScope;
            }
        }
        #endregion
        #region BINARIES

        /// <summary>
        /// The generated getter casts GetObject's result to byte[], so an entry stored under this
        /// name as a non-binary type throws InvalidCastException, while a missing entry yields
        /// null.
        /// </summary>
        public static byte[] erl
        {
            get
            {
                return ResourcesLib.Properties.Resources.erl;
            }
        }

        /// <summary>
        /// The public name uses "XPath" but the underlying resource key is "erlXpath1"; renaming
        /// either side requires updating this forwarding line.
        /// </summary>
        public static byte[] erlXPath1
        {
            get
            {
                return ResourcesLib.Properties.Resources.erlXpath1;
            }
        }

        #endregion


        #region TEMPLATES

        public static string BririzoDocTemplate
        {
            get
            {
                return ResourcesLib.Properties.Resources.BririzoDocTemplate;
            }
        }

        public static string Instance
        {
            get
            {
                return ResourcesLib.Properties.Resources.Instance;
            }
        }

        public static string Outline2PDF
        {
            get
            {
                return ResourcesLib.Properties.Resources.Outline2PDF;
            }
        }

        public static string PackageDocTemplate
        {
            get
            {
                return ResourcesLib.Properties.Resources.PackageDocTemplate;
            }
        }

        public static string PreviewPrepare
        {
            get
            {
                return ResourcesLib.Properties.Resources.PreviewPrepare;
            }
        }

        public static string PkgTemplate
        {
            get
            {
                return ResourcesLib.Properties.Resources.PkgTemplate;
            }
        }

        public static string BuildReport
        {
            get
            {
                return ResourcesLib.Properties.Resources.BuildReport;
            }
        }

        public static string UpdateBarcodePosition
        {
            get
            {
                return ResourcesLib.Properties.Resources.UpdateBarcodePosition;
            }
        }

        /// <summary>
        /// This template region also carries a binary entry, so it follows the same cast and null
        /// behaviour as the byte arrays above.
        /// </summary>
        public static byte[] AutoSelection
        {
            get
            {
                return ResourcesLib.Properties.Resources.AutoSelection;
            }
        }
        #endregion



        #region REQUIREMENTS_HELP_URL
        /// <summary>
        /// Unlike the other getters, this reads Settings.Default.helpURL rather than the resource
        /// table, so its value comes from the settings store instead of the embedded resources.
        /// </summary>
        public static string RequirementsHelpUrl
        {
            get
            {
                return ResourcesLib.Properties.Settings.Default.helpURL;
            }
        }
        #endregion

        #region Documents content types/naming convention(URLs)
        public static string DocumentSetupHelpUrl
        {
            get
            {
                return ResourcesLib.Properties.Settings.Default.helpDocumentSetupURL;
            }
        }
        #endregion

        #region Editing insertions
        /// <summary>
        /// Forwards to the string entry named "EditingInsertions", with the same null-on-missing
        /// behaviour as the other string getters.
        /// </summary>
        public static string EditingInsertions
        {
            get
            {
                return ResourcesLib.Properties.Resources.EditingInsertions;
            }
        }
        #endregion


    }
}
