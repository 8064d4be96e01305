/*
 * A mutable record of nineteen string values and one DateTime, each behind a property whose setter
 * stores the value and raises PropertyChanged only when it actually differs. Attributes from
 * PropertyAttributes attach display names and content kinds (enumerated, date) and mark
 * system-controlled members as metadata on the properties. Equals and GetHashCode both cover the
 * same twenty properties, so equal notes hash alike. PropertyChanged subscriptions are kept in one
 * private delegate field, updated through a lock-free compare-and-swap loop, and OnPropertyChanged
 * reads that field once before invoking it.
 */
using System;
using System.Collections.Generic;

namespace Requirements
{
    public class Note : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for the PropertyChanged event; it is null while nobody is subscribed and
        /// is only replaced through Interlocked.CompareExchange in the event accessors.
        /// </summary>
        System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

        /// <summary>
        /// Every backing field except the last is a string, including the ones whose properties are
        /// tagged as dates or enumerations, so no parsing or value checking happens in this class.
        /// </summary>
        private string mReadOnly;
        private string mAuthor;
        private string mNoteType;
        private string mRevisionDate;
        private string mStaticFormId;
        private string mJurisdictionType;
        private string mJurisdiction;
        private string mServiceRequest;
        private string mReqFileType;
        private string mControlNumber;
        private string mTypeOfChange;
        private string mDescription;
        private string mMandatoryChange;
        private string mEffectiveDate;
        private string mMandatoryChangeDescription;
        private string mNonMandatoryChangeDescription;
        private string mFieldLogicChangeType;
        private string mReasonForChange;
        private string mCommonFileChanges;
        /// <summary>
        /// Starts as default(DateTime) until assigned, and unlike the string fields it can never be
        /// null.
        /// </summary>
        private DateTime mLastUpdatedDate;

        [PropertyAttributes.PropertyDisplayName("Read Only")]
        public string ReadOnly
        {
            get { return this.mReadOnly; }
            set
            {
                // String inequality here is ordinal value comparison, so assigning an equal
                // string, or null over null, leaves the field alone and raises no event; every
                // setter below follows this same pattern.
                if (this.mReadOnly != value)
                {
                    this.mReadOnly = value;
                    // The name passed must match the property name exactly, because listeners
                    // match on that text; renaming a property means updating its literal too.
                    OnPropertyChanged("ReadOnly");
                }
            }
        }
        /// <summary>
        /// Author carries only the system-controlled marker and no display name attribute, unlike
        /// most neighbouring properties.
        /// </summary>
        [PropertyAttributes.PropertySystemControlled]
        public string Author
        {
            get { return this.mAuthor; }
            set
            {
                if (this.mAuthor != value)
                {
                    this.mAuthor = value;
                    OnPropertyChanged("Author");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Note Type"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Enumerated)]
        public string NoteType
        {
            get { return this.mNoteType; }
            set
            {
                if (this.mNoteType != value)
                {
                    this.mNoteType = value;
                    OnPropertyChanged("NoteType");
                }
            }
        }
        /// <summary>
        /// Tagged with the Date content type, yet stored as plain text: any string, such as an
        /// empty one or a malformed date, is accepted unchanged.
        /// </summary>
        [PropertyAttributes.PropertyDisplayName("TALLENEX Revision Date"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Date)]
        public string RevisionDate
        {
            get { return this.mRevisionDate; }
            set
            {
                if (this.mRevisionDate != value)
                {
                    this.mRevisionDate = value;
                    OnPropertyChanged("RevisionDate");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Static Form ID")]
        public string StaticFormId
        {
            get { return this.mStaticFormId; }
            set
            {
                if (this.mStaticFormId != value)
                {
                    this.mStaticFormId = value;
                    OnPropertyChanged("StaticFormId");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Jurisdiction Type"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Enumerated)]
        public string JurisdictionType
        {
            get { return this.mJurisdictionType; }
            set
            {
                if (this.mJurisdictionType != value)
                {
                    this.mJurisdictionType = value;
                    OnPropertyChanged("JurisdictionType");
                }
            }
        }
        /// <summary>
        /// Jurisdiction has no attributes at all, so it carries no display name or content kind.
        /// </summary>
        public string Jurisdiction
        {
            get { return this.mJurisdiction; }
            set
            {
                if (this.mJurisdiction != value)
                {
                    this.mJurisdiction = value;
                    OnPropertyChanged("Jurisdiction");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Service Request")]
        public string ServiceRequest
        {
            get { return this.mServiceRequest; }
            set
            {
                if (this.mServiceRequest != value)
                {
                    this.mServiceRequest = value;
                    OnPropertyChanged("ServiceRequest");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("REQ File Type"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Enumerated)]
        public string ReqFileType
        {
            get { return this.mReqFileType; }
            set
            {
                if (this.mReqFileType != value)
                {
                    this.mReqFileType = value;
                    OnPropertyChanged("ReqFileType");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Control#")]
        public string ControlNumber
        {
            get { return this.mControlNumber; }
            set
            {
                if (this.mControlNumber != value)
                {
                    this.mControlNumber = value;
                    OnPropertyChanged("ControlNumber");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Type of Change"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Enumerated)]
        public string TypeOfChange
        {
            get { return this.mTypeOfChange; }
            set
            {
                if (this.mTypeOfChange != value)
                {
                    this.mTypeOfChange = value;
                    OnPropertyChanged("TypeOfChange");
                }
            }
        }
        /// <summary>
        /// Description likewise has no attributes.
        /// </summary>
        public string Description
        {
            get { return this.mDescription; }
            set
            {
                if (this.mDescription != value)
                {
                    this.mDescription = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// Although shown as a Y/N choice, the value is an ordinary string and nothing here limits
        /// it to those two letters.
        /// </summary>
        [PropertyAttributes.PropertyDisplayName("Mandatory Change(Y/N)"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Enumerated)]
        public string MandatoryChange
        {
            get { return this.mMandatoryChange; }
            set
            {
                if (this.mMandatoryChange != value)
                {
                    this.mMandatoryChange = value;
                    OnPropertyChanged("MandatoryChange");
                }
            }
        }
        /// <summary>
        /// Like RevisionDate, this date is kept as unparsed text.
        /// </summary>
        [PropertyAttributes.PropertyDisplayName("Effective Date"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Date)]
        public string EffectiveDate
        {
            get { return this.mEffectiveDate; }
            set
            {
                if (this.mEffectiveDate != value)
                {
                    this.mEffectiveDate = value;
                    OnPropertyChanged("EffectiveDate");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Mandatory Change Description")]
        public string MandatoryChangeDescription
        {
            get { return this.mMandatoryChangeDescription; }
            set
            {
                if (this.mMandatoryChangeDescription != value)
                {
                    this.mMandatoryChangeDescription = value;
                    OnPropertyChanged("MandatoryChangeDescription");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Non-Mandatory Change Description")]
        public string NonMandatoryChangeDescription
        {
            get { return this.mNonMandatoryChangeDescription; }
            set
            {
                if (this.mNonMandatoryChangeDescription != value)
                {
                    this.mNonMandatoryChangeDescription = value;
                    OnPropertyChanged("NonMandatoryChangeDescription");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Field Logic Change Type"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Enumerated)]
        public string FieldLogicChangeType
        {
            get { return this.mFieldLogicChangeType; }
            set
            {
                if (this.mFieldLogicChangeType != value)
                {
                    this.mFieldLogicChangeType = value;
                    OnPropertyChanged("FieldLogicChangeType");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Reason For Change")]
        public string ReasonForChange
        {
            get { return this.mReasonForChange; }
            set
            {
                if (this.mReasonForChange != value)
                {
                    this.mReasonForChange = value;
                    OnPropertyChanged("ReasonForChange");
                }
            }
        }
        [PropertyAttributes.PropertyDisplayName("Common File Changes")]
        public string CommonFileChanges
        {
            get { return this.mCommonFileChanges; }
            set
            {
                if (this.mCommonFileChanges != value)
                {
                    this.mCommonFileChanges = value;
                    OnPropertyChanged("CommonFileChanges");
                }
            }
        }
        /// <summary>
        /// The only property with three attributes; this class never sets it itself, so it changes
        /// only when some caller assigns it.
        /// </summary>
        [PropertyAttributes.PropertyDisplayName("Last Updated"), PropertyAttributes.PropertyContentType(PropertyAttributes.ContentType.Date), PropertyAttributes.PropertySystemControlled]
        public DateTime LastUpdatedDate
        {
            get { return this.mLastUpdatedDate; }
            set
            {
                // DateTime equality compares ticks only, so assigning a value with the same ticks
                // but a different Kind counts as no change and raises no event.
                if (this.mLastUpdatedDate != value)
                {
                    this.mLastUpdatedDate = value;
                    OnPropertyChanged("LastUpdatedDate");
                }
            }
        }
        
        public override bool Equals(object obj)
        {
            // The as-cast yields null both for a null argument and for an object that is not a
            // Note, and both cases return false.
            Note x = obj as Note;
            if (x == null)
            {
                return false;
            }
            // Each check compares by value with null-safe operators, so two notes that both hold
            // null in a property count as equal there; the first mismatch returns false at once.
            if (this.Author != x.Author)
            {
                return false;
            }
            if (this.NoteType != x.NoteType)
            {
                return false;
            }
            if (this.RevisionDate != x.RevisionDate)
            {
                return false;
            }
            if (this.StaticFormId != x.StaticFormId)
            {
                return false;
            }
            if (this.JurisdictionType != x.JurisdictionType)
            {
                return false;
            }
            if (this.Jurisdiction != x.Jurisdiction)
            {
                return false;
            }
            if (this.ServiceRequest != x.ServiceRequest)
            {
                return false;
            }
            if (this.ReqFileType != x.ReqFileType)
            {
                return false;
            }
            if (this.ControlNumber != x.ControlNumber)
            {
                return false;
            }
            if (this.TypeOfChange != x.TypeOfChange)
            {
                return false;
            }
            if (this.Description != x.Description)
            {
                return false;
            }
            if (this.MandatoryChange != x.MandatoryChange)
            {
                return false;
            }
            if (this.EffectiveDate != x.EffectiveDate)
            {
                return false;
            }
            if (this.MandatoryChangeDescription != x.MandatoryChangeDescription)
            {
                return false;
            }
            if (this.NonMandatoryChangeDescription != x.NonMandatoryChangeDescription)
            {
                return false;
            }
            if (this.FieldLogicChangeType != x.FieldLogicChangeType)
            {
                return false;
            }
            if (this.ReasonForChange != x.ReasonForChange)
            {
                return false;
            }
            if (this.CommonFileChanges != x.CommonFileChanges)
            {
                return false;
            }
            // LastUpdatedDate takes part in equality, so two otherwise identical notes saved at
            // different times are not equal.
            if (this.LastUpdatedDate != x.LastUpdatedDate)
            {
                return false;
            }
            // ReadOnly is checked last even though it is declared first; the order affects only
            // how soon a mismatch exits, not the result.
            if (this.ReadOnly != x.ReadOnly)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Because every property is settable and feeds this hash, a note's hash changes whenever
        /// any property changes after it has been placed in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            // A null string contributes 0, matching Equals, which treats two nulls as equal, so
            // equal notes always produce equal hashes.
            int hc_Author = ((this.Author == null) ? 0 : this.Author.GetHashCode());
            int hc_NoteType = ((this.NoteType == null) ? 0 : this.NoteType.GetHashCode());
            int hc_RevisionDate = ((this.RevisionDate == null) ? 0 : this.RevisionDate.GetHashCode());
            int hc_StaticFormId = ((this.StaticFormId == null) ? 0 : this.StaticFormId.GetHashCode());
            int hc_JurisdictionType = ((this.JurisdictionType == null) ? 0 : this.JurisdictionType.GetHashCode());
            int hc_Jurisdiction = ((this.Jurisdiction == null) ? 0 : this.Jurisdiction.GetHashCode());
            int hc_ServiceRequest = ((this.ServiceRequest == null) ? 0 : this.ServiceRequest.GetHashCode());
            int hc_ReqFileType = ((this.ReqFileType == null) ? 0 : this.ReqFileType.GetHashCode());
            int hc_ControlNumber = ((this.ControlNumber == null) ? 0 : this.ControlNumber.GetHashCode());
            int hc_TypeOfChange = ((this.TypeOfChange == null) ? 0 : this.TypeOfChange.GetHashCode());
            int hc_Description = ((this.Description == null) ? 0 : this.Description.GetHashCode());
            int hc_MandatoryChange = ((this.MandatoryChange == null) ? 0 : this.MandatoryChange.GetHashCode());
            int hc_EffectiveDate = ((this.EffectiveDate == null) ? 0 : this.EffectiveDate.GetHashCode());
            int hc_MandatoryChangeDescription = ((this.MandatoryChangeDescription == null) ? 0 : this.MandatoryChangeDescription.GetHashCode());
            int hc_NonMandatoryChangeDescription = ((this.NonMandatoryChangeDescription == null) ? 0 : this.NonMandatoryChangeDescription.GetHashCode());
            int hc_FieldLogicChangeType = ((this.FieldLogicChangeType == null) ? 0 : this.FieldLogicChangeType.GetHashCode());
            int hc_ReasonForChange = ((this.ReasonForChange == null) ? 0 : this.ReasonForChange.GetHashCode());
            int hc_CommonFileChanges = ((this.CommonFileChanges == null) ? 0 : this.CommonFileChanges.GetHashCode());
            // DateTime is a value type, so no null check is needed here.
            int hc_LastUpdatedDate = this.LastUpdatedDate.GetHashCode();
            int hc_ReadOnly = ((this.ReadOnly == null) ? 0 : this.ReadOnly.GetHashCode());
            // All twenty hashes are combined with XOR, which is order-independent; for example, a
            // note with only Author set to some text hashes to that text's hash XOR the DateTime
            // hash.
            return hc_Author ^ hc_NoteType ^ hc_RevisionDate ^ hc_StaticFormId ^ hc_JurisdictionType ^ hc_Jurisdiction ^ hc_ServiceRequest ^ hc_ReqFileType ^ hc_ControlNumber ^ hc_TypeOfChange ^ hc_Description ^ hc_MandatoryChange ^ hc_EffectiveDate ^ hc_MandatoryChangeDescription ^ hc_NonMandatoryChangeDescription ^ hc_FieldLogicChangeType ^ hc_ReasonForChange ^ hc_CommonFileChanges ^ hc_LastUpdatedDate ^ hc_ReadOnly;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Adds a subscriber without a lock: the handler list is swapped only if no other
            // thread changed it in between.
            add
            {
                // Snapshot of the current list, used both to build the new combined delegate and
                // as the value CompareExchange expects to find.
                System.ComponentModel.PropertyChangedEventHandler _PropertyChangedLocalHandler = _PropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _PropertyChangedLocalHandlerSwap;

                do
                {
                    _PropertyChangedLocalHandlerSwap = _PropertyChangedLocalHandler;
                    // CompareExchange stores the combined delegate only if the field still equals
                    // the snapshot, and returns what the field actually held; if another thread
                    // added handler B after we read list A, it returns A+B, the loop sees that
                    // differs from A, and retries by combining onto A+B.
                    _PropertyChangedLocalHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref _PropertyChanged, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(_PropertyChangedLocalHandler, value), _PropertyChangedLocalHandler);
                }
                while (_PropertyChangedLocalHandler != _PropertyChangedLocalHandlerSwap);
            }
            // Mirrors add: Delegate.Remove drops the last matching occurrence of the handler,
            // returns the list unchanged when the handler is absent, and yields null when the last
            // subscriber leaves.
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler _PropertyChangedLocalHandler = _PropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _PropertyChangedLocalHandlerSwap;

                do
                {
                    _PropertyChangedLocalHandlerSwap = _PropertyChangedLocalHandler;
                    // Same compare-and-swap retry as in add, so a concurrent add or remove is
                    // never overwritten by a stale list.
                    _PropertyChangedLocalHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref _PropertyChanged, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(_PropertyChangedLocalHandler, value), _PropertyChangedLocalHandler);
                }
                while (_PropertyChangedLocalHandler != _PropertyChangedLocalHandlerSwap);
            }
        }

        /// <summary>
        /// Called by every setter after its field has been updated, so handlers reading the
        /// property see the new value; derived classes may override it to add behaviour around the
        /// event.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Reading the field once into a local means a concurrent remove that sets the field to
            // null between the null check and the call cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler _PropertyChangedLocalHandler = _PropertyChanged;
            if (_PropertyChangedLocalHandler != null)
            {
                // Handlers run synchronously on the setter's thread; an exception thrown by one
                // propagates out of the setter, with the field already changed.
                _PropertyChangedLocalHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
