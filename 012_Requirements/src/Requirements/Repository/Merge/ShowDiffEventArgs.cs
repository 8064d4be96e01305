/*
 * Event arguments carrying a CompareModel, which handlers may replace.
 */
using System;

namespace Requirements.Repository.Merge
{
	public class ShowDiffEventArgs : EventArgs
	{
		public CompareModel ComparisonModel { get; set; }

		public ShowDiffEventArgs(CompareModel compModel)
		{
			ComparisonModel = compModel;
		}
	}
}
