/*
 * Keeps a dynamic document's paper and margin values and raises PropertyChanged for a property
 * only when its value really changes. Every setter goes through Set.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Requirements
{
	/// <summary>
	/// The paper and margins a dynamic document is printed with; sizes and margins are in
	/// hundredths of an inch.
	/// </summary>
	public class PrintSettings : INotifyPropertyChanged
	{
		private int mBottomMargin, mLeftMargin, mRightMargin, mTopMargin, mPaperHeight, mPaperWidth;
		private bool mIsLandscape;
		private string mPaperName, mPaperType;

		public event PropertyChangedEventHandler PropertyChanged;

		public int BottomMargin { get { return mBottomMargin; } set { Set(ref mBottomMargin, value); } }
		public int LeftMargin { get { return mLeftMargin; } set { Set(ref mLeftMargin, value); } }
		public int RightMargin { get { return mRightMargin; } set { Set(ref mRightMargin, value); } }
		public int TopMargin { get { return mTopMargin; } set { Set(ref mTopMargin, value); } }
		public int PaperHeight { get { return mPaperHeight; } set { Set(ref mPaperHeight, value); } }
		public int PaperWidth { get { return mPaperWidth; } set { Set(ref mPaperWidth, value); } }
		public bool IsLandscape { get { return mIsLandscape; } set { Set(ref mIsLandscape, value); } }
		public string PaperName { get { return mPaperName; } set { Set(ref mPaperName, value); } }
		public string PaperType { get { return mPaperType; } set { Set(ref mPaperType, value); } }

		/// <summary>
		/// CallerMemberName fills in the name of the calling property, so setting TopMargin to 100
		/// raises "TopMargin" without the setter passing a name.
		/// </summary>
		private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			// The static object.Equals compares strings by value and treats two nulls as equal, so
			// setting PaperName to null twice raises the event only once.
			if (!Equals(field, value))
			{
				// The field is assigned before the event is raised, so handlers read the new
				// value.
				field = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
