using System.Collections.Generic;
using System.Linq;

namespace Requirements
{
	/// <summary>
	/// Matches the fields of an old list (ListA) with those of a new one (ListB). A new field equal
	/// in public name, page, BFO name and Fuid to an old one is unchanged; one that only shares the
	/// public name of an unmatched old field is changed, and its changeLink is that old field; the
	/// other new fields are added (addition) and the old fields left over removed (removal).
	/// </summary>
	public class XTemplateFieldCompare
	{
		public XTemplateFieldCompare(List<XTemplateField> oldList, List<XTemplateField> newList)
		{
			ListA = oldList;
			ListB = newList;
			var unmatched = new List<XTemplateField>(oldList);

			var changedOrAdded = new List<XTemplateField>();
			foreach (XTemplateField field in newList)
			{
				XTemplateField same = unmatched.FirstOrDefault(f => f.publicName == field.publicName && f.pageNumber == field.pageNumber
					&& f.bfoFieldName == field.bfoFieldName && f.fuid == field.fuid);
				if (same != null)
					unmatched.Remove(same);
				else
					changedOrAdded.Add(field);
			}

			foreach (XTemplateField field in changedOrAdded)
			{
				XTemplateField old = unmatched.FirstOrDefault(f => f.publicName == field.publicName);
				if (old != null)
				{
					field.changeLink = old;
					unmatched.Remove(old);
				}
				else
					field.addition = true;
			}

			foreach (XTemplateField field in unmatched)
				field.removal = true;
		}

		public List<XTemplateField> ListA { get; private set; }
		public List<XTemplateField> ListB { get; private set; }

		public bool IsAdded(XTemplateField field)
		{
			return field.addition;
		}

		public bool IsRemoved(XTemplateField field)
		{
			return field.removal;
		}

		public bool IsChanged(XTemplateField field)
		{
			return field.changeLink != null;
		}
	}
}
