using System.Collections.Generic;

namespace Requirements
{
	/// <summary>
	/// What a static form field does with text that does not fit: the behavior, the message left in
	/// the field, the continuation page and its title, and whether the field is the target of other
	/// fields' overflow.
	/// </summary>
	public class OverflowDataItem
	{
		public OverflowDataItem()
		{
			ContinuationPages = new List<string>();
		}

		public string Behavior { get; set; }
		public string ForwardingMessage { get; set; }
		public string Page { get; set; }
		public string Title { get; set; }
		public bool Target { get; set; }

		/// <summary>The continuation pages the document offers for Page.</summary>
		public IList<string> ContinuationPages { get; set; }

		public override bool Equals(object obj)
		{
			OverflowDataItem other = obj as OverflowDataItem;
			return other != null && other.Behavior == Behavior && other.ForwardingMessage == ForwardingMessage
				&& other.Page == Page && other.Title == Title && other.Target == Target;
		}

		public override int GetHashCode()
		{
			return (Behavior ?? "").GetHashCode() ^ (Page ?? "").GetHashCode();
		}
	}
}
