/*
 * Extends a data rule with form field properties: a field id, a BFO name, a page, an output format
 * and an overflow item. Most setters raise a change notification only when the value really
 * changes, while SuppressUI notifies on every set. OutputFormat edits pass through an override
 * check. RemoveOverride copies the format and overflow values back from the inherited rule with
 * that check turned off, and Equals and Clone add the extra fields after calling the base rule.
 */
using System;

namespace Requirements
{
    public class StaticDataRule :
        DataRule
    {
        
        private string mBFO;
        private string mFuid;
        private string mOutputFormat;
        private OverflowDataItem mOverflow;
        private string mPage;
        /// <summary>
        /// A public field, so writing it directly skips the SuppressUI change notification.
        /// </summary>
        public bool mSuppressUI;
        public StaticDataRule()
        {
            // Overflow starts non-null, and RemoveOverride, Equals and OverflowText read it
            // without a null check.
            Overflow = new OverflowDataItem();
        }

        [Requirements.PropertyAttributes.PropertySystemControlled]
        public string Fuid
        {
            get
            {
                return mFuid;
            }
            set
            {
                // String != compares values, so assigning the same text again raises no
                // notification.
                if (mFuid != value)
                {
                    mFuid = value;
                    OnPropertyChanged( "Fuid" );
                }
            }
        }

        [Requirements.PropertyAttributes.PropertySystemControlled]
        [Requirements.PropertyAttributes.PropertyDisplayName( "BFO Field Name" )]
        public string BFO
        {
            get
            {
                return mBFO;
            }
            set
            {
                if (mBFO != value)
                {
                    mBFO = value;
                    OnPropertyChanged( "BFO" );
                }
            }
        }

        [Requirements.PropertyAttributes.PropertyDisplayName( "Form Page" )]
        [Requirements.PropertyAttributes.PropertySystemControlled]
        public string Page
        {
            get
            {
                return mPage;
            }
            set
            {
                if (mPage != value)
                {
                    mPage = value;
                    OnPropertyChanged( "Page" );
                }
            }
        }

        public override string UniqueName
        {
            get
            {
                // With Name Amount, Fuid F1 and Page 2 the key is name:Amount:fuid:F1:page:2; a
                // null Fuid gives name:Amount:fuid::page:2.
                return "name:" + Name + ":fuid:" + Fuid + ":page:" + Page;
            }
        }

        [Requirements.PropertyAttributes.PropertyDisplayName( "Output Format" )]
        [Requirements.PropertyAttributes.PropertyContentType( Requirements.PropertyAttributes.ContentType.Enumerated )]
        public string OutputFormat
        {
            get
            {
                return mOutputFormat;
            }
            set
            {
                if (mOutputFormat != value)
                {
                    // RemoveOverride turns this check off while it copies inherited values.
                    if (VerifyOverrideForPropertyMod)
                    {
                        // An edit to a rule that is not yet overridden, but needs an override,
                        // first tries to switch Override on.
                        if (!Override && OverrideRequired)
                        {
                            Override = true;
                            // if revert, do not allow property changes
                            if (Override == false)
                            {
                                OnPropertyChanged( "OutputFormat" );
                                return;
                            }
                        }
                    }
                    mOutputFormat = value;
                    OnPropertyChanged( "OutputFormat" );
                }
            }
        }

        [Requirements.PropertyAttributes.PropertyFormatter( "OverflowText" )]
        [Requirements.PropertyAttributes.PropertyContentType( Requirements.PropertyAttributes.ContentType.Complex )]
        public virtual OverflowDataItem Overflow
        {
            get
            {
                return mOverflow;
            }
            set
            {
                // The object casts force a reference comparison, so an equal but distinct item
                // still replaces the old one and raises a notification.
                if ((object)mOverflow != (object)value)
                {
                    mOverflow = value;
                    OnPropertyChanged( "Overflow" );
                }
            }
        }

        public string OverflowText
        {
            get
            {
                string str = "";
                if (Overflow != null)
                {
                    // The summary lines are built only when ForwardingMessage is non-null and at
                    // least one of the four fields has text.
                    bool found = Overflow.ForwardingMessage != null && (
                        Overflow.Behavior.Length > 0 ||
                        Overflow.ForwardingMessage.Length > 0 ||
                        Overflow.Page.Length > 0 ||
                        Overflow.Title.Length > 0
                        );

                    if (found)
                    {
                        // For example, Behavior Split, message See p3, Page 3 and an empty Title
                        // give Behavior == Split, Forwarding Message == See p3, Page == 3 and
                        // Overflow Description == on four CRLF-separated lines.
                        str = "Behavior == ";
                        if (Overflow.Behavior != null)
                            str += Overflow.Behavior;
                        str += "\r\nForwarding Message == ";
                        if (Overflow.ForwardingMessage != null)
                            str += Overflow.ForwardingMessage;
                        str += "\r\nPage == ";
                        if (Overflow.Page != null)
                            str += Overflow.Page;
                        str += "\r\nOverflow Description == ";
                        if (Overflow.Title != null)
                            str += Overflow.Title;
                    }

                    // Target is added even when no summary was built, in which case the text is
                    // just Target.
                    if (Overflow.Target)
                    {
                        if (str.Length > 0)
                            str += "\r\n";
                        str += "Target";
                    }
                }
                return str;
            }
        }

        public bool SuppressUI
        {
            get
            {
                return mSuppressUI;
            }
            set
            {
                mSuppressUI = value;
                OnPropertyChanged( "SuppressUI" );
            }
        }

        public override void RemoveOverride( Rule inheritedRule )
        {
            // The base runs first; the values below are copied only when an inherited rule is
            // given and Override is now off.
            base.RemoveOverride( inheritedRule );
            if (inheritedRule == null)
                return;

            if (Override)
                return;

            StaticDataRule staticspec = inheritedRule as StaticDataRule;
            // Any inherited rule that is not a StaticDataRule makes this throw instead of copying
            // values.
            if (staticspec == null)
                throw new Exception( "Rule is not static." );

            // With the check off, the OutputFormat assignment cannot try to turn Override back on;
            // finally restores the check even if a copy throws.
            VerifyOverrideForPropertyMod = false;
            try
            {
                OutputFormat = staticspec.OutputFormat;
                // Fields are copied into the existing item, so the Overflow reference stays the
                // same and its setter would not notify; the explicit notification below covers
                // that.
                Overflow.Behavior = staticspec.Overflow.Behavior;
                Overflow.ForwardingMessage = staticspec.Overflow.ForwardingMessage;
                Overflow.Page = staticspec.Overflow.Page;
                Overflow.Target = staticspec.Overflow.Target;
                Overflow.Title = staticspec.Overflow.Title;
                OnPropertyChanged( "Overflow" );
            }
            finally
            {
                VerifyOverrideForPropertyMod = true;
            }
        }

        public override bool Equals( Rule other, bool ignoreMiscProperties )
        {
            // A non-static rule, or null, is never equal, and the base comparison runs only after
            // this type check.
            StaticDataRule staticspec = other as StaticDataRule;
            if (staticspec == null)
                return false;

            if (base.Equals( other, ignoreMiscProperties ) == false)
                return false;
            if (this.Fuid != staticspec.Fuid)
                return false;
            if (this.BFO != staticspec.BFO)
                return false;
            if (this.Page != staticspec.Page)
                return false;
            if (this.OutputFormat != staticspec.OutputFormat)
                return false;
            // Overflow is compared through the item's Equals(object), not by reference.
            if (this.Overflow.Equals( (object)staticspec.Overflow ) == false)
                return false;
            return true;
        }

        public override object Clone()
        {
            // Assumes the base Clone returns a StaticDataRule; each setter below raises its
            // notification on the clone.
            StaticDataRule other = base.Clone() as StaticDataRule;
            other.BFO = this.BFO;
            other.Fuid = this.Fuid;
            other.OutputFormat = this.OutputFormat;
            // Overflow values are copied into a new item, so the clone does not share the
            // original's overflow item.
            other.Overflow = this.Overflow == null ? null : new OverflowDataItem
            {
                Behavior = this.Overflow.Behavior,
                ForwardingMessage = this.Overflow.ForwardingMessage,
                Page = this.Overflow.Page,
                Target = this.Overflow.Target,
                Title = this.Overflow.Title
            };
            other.Page = this.Page;

            return other;
        }
    }
}
