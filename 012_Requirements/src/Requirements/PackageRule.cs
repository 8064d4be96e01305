using System.Xml.Serialization;

namespace Requirements
{
	/// <summary>
	/// A Rule that is imposed on a customer
	/// </summary>
	public class PackageRule : Rule
	{
        #region Properties

        /// <summary>
        /// True if the is an override required before editing the rule
        /// </summary>
        public override bool OverrideRequired
        {
            // A rule with no parent never requires an override; otherwise it takes the parent's
            // requirement.
            get { return (this.ParentOverrideObject != null && this.ParentOverrideObject.OverrideRequired); }
        }

        #endregion
	}
}
