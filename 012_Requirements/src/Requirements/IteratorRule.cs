/*
 * Marks a data grid rule as an iterator by its fixed Type string; IsIteratorRule returns false for
 * null or any other type.
 */
using System;

namespace Requirements
{
    public class IteratorRule : DataGridRule
    {
        public const String kType = "Iterator";

        public static bool IsIteratorRule( DataGridRule r )
        {
            return (r != null && r.Type == kType);
        }

        public override string Type
        {
            get
            {
                return kType;
            }
        }
    }
}
