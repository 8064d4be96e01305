/*
 * Holds the fields of one schema change request as strings and raises PropertyChanged for a
 * property only when its value really changes, so a bound view can refresh just that value. Every
 * property setter goes through the shared Set helper. Set compares the old and new text, stores
 * the new one and names the property from the calling member. Setting a property to the value it
 * already holds raises nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Requirements
{
	/// <summary>A request to change the transaction schema for a field of the document.</summary>
	public class SchemaRequestRow : INotifyPropertyChanged
	{
		/// <summary>
		/// All start as null and are written only through their properties; assigning a field
		/// directly raises no notification.
		/// </summary>
		private string mStatus, mRequester, mSR, mChangeType, mSchema, mProposedSchemaPath, mFormID, mFieldName,
			mDescription, mDataType, mPossibleValues, mPossibleValueStateLimitation, mAdditionalNotes, mApprovedSchemaPath;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Status { get { return mStatus; } set { Set(ref mStatus, value); } }
		public string Requester { get { return mRequester; } set { Set(ref mRequester, value); } }
		public string SR { get { return mSR; } set { Set(ref mSR, value); } }
		public string ChangeType { get { return mChangeType; } set { Set(ref mChangeType, value); } }
		public string Schema { get { return mSchema; } set { Set(ref mSchema, value); } }
		public string ProposedSchemaPath { get { return mProposedSchemaPath; } set { Set(ref mProposedSchemaPath, value); } }
		public string FormID { get { return mFormID; } set { Set(ref mFormID, value); } }
		public string FieldName { get { return mFieldName; } set { Set(ref mFieldName, value); } }
		public string Description { get { return mDescription; } set { Set(ref mDescription, value); } }
		public string DataType { get { return mDataType; } set { Set(ref mDataType, value); } }
		public string PossibleValues { get { return mPossibleValues; } set { Set(ref mPossibleValues, value); } }
		public string PossibleValueStateLimitation { get { return mPossibleValueStateLimitation; } set { Set(ref mPossibleValueStateLimitation, value); } }
		public string AdditionalNotes { get { return mAdditionalNotes; } set { Set(ref mAdditionalNotes, value); } }
		public string ApprovedSchemaPath { get { return mApprovedSchemaPath; } set { Set(ref mApprovedSchemaPath, value); } }

		/// <summary>
		/// C# fills propertyName from the calling property's name, so the setters pass only the
		/// field and the value; an explicit name would announce a different property.
		/// </summary>
		private void Set(ref string field, string value, [CallerMemberName] string propertyName = null)
		{
			// The strings are compared by value, so an identical text or null over null is no
			// change, while null over an empty string is one.
			if (field != value)
			{
				field = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
