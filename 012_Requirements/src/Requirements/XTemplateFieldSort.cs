/*
 * Orders StaticDataRule items by their position in a field list, found by name, page and Fuid.
 * int.Parse throws when Page is not an integer.
 */
using System;
using System.Collections.Generic;

namespace Requirements
{
	internal class XTemplateFieldSort : IComparer<StaticDataRule>
	{
		private IList<XTemplateField> mFieldList;
		public XTemplateFieldSort(IList<XTemplateField> fieldList)
		{
			mFieldList = fieldList;
		}

      public int Compare(StaticDataRule x, StaticDataRule y)
      {
		   int xValue = mFieldList.IndexOf(x.Name, int.Parse(x.Page), x.Fuid);
		   int yValue = mFieldList.IndexOf(y.Name, int.Parse(y.Page), y.Fuid);
		   return xValue.CompareTo(yValue);
      }
   }
}
