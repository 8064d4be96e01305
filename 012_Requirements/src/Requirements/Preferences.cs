/*
 * Plain settings containers: Preferences groups merge-view settings and accessibility settings.
 * Each exposes string values that stay null until assigned, with no validation or defaults
 * applied.
 */
namespace Requirements
{
    public class Preferences
    {
        public MergeSettings MergeView { get; set; }
		public AccessSettings Accessibility { get; set; }
    }

    public class MergeSettings
    {
        /// <summary>
        /// Stays null unless set, so readers get null rather than a color until a value is
        /// assigned.
        /// </summary>
        private string mDifferencesAreaColor = null;

        public string DifferencesAreaColor
        {
            get { return mDifferencesAreaColor; }
            set { mDifferencesAreaColor = value; }
        }
    }

	public class AccessSettings
	{
		/// <summary>
		/// Every accessibility value starts as null; the class only stores whatever is assigned.
		/// </summary>
		private string mPrecedenceSetup = null;
		private string mImpactAnalysis = null;
		private string mDDM = null;
		private string mContentBuild = null;
		private string mLoading = null;
		private string mPhase = null;
		private string mLOB = null;

		public string PrecedenceSetup
		{
			get { return mPrecedenceSetup; }
			set { mPrecedenceSetup = value; }
		}

		public string ImpactAnalysis
		{
			get { return mImpactAnalysis; }
			set { mImpactAnalysis = value; }
		}

		public string DDM
		{
			get { return mDDM; }
			set { mDDM = value; }
		}

		public string ContentBuild
		{
			get { return mContentBuild; }
			set { mContentBuild = value; }
		}

		public string Loading
		{
			get { return mLoading; }
			set { mLoading = value; }
		}

		public string Phase
		{
			get { return mPhase; }
			set { mPhase = value; }
		}

		public string LOB
		{
			get { return mLOB; }
			set { mLOB = value; }
		}
	}
}
