/*
 * Describes fields placed on form pages and provides lookup and ordering over lists of them. Each
 * XTemplateField fixes its identity keys, bounding rectangle and StaticDataRule at construction.
 * The rectangle is read from an "Area" child of the field's text target XML node. The extension
 * methods and CFieldList find fields by those keys with linear scans that return the first or
 * every match. CFieldList also sorts fields into reading order: page first, then row within a Y
 * tolerance, then X. The addition, removal, tag and changeLink members are settable slots for
 * difference results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;


namespace Requirements
{
    public static class XTemplateFieldListExtensions
    {
        /// <summary>
        /// Returns the largest page number in the list, or 0 when the list is empty or no page
        /// number exceeds 0.
        /// </summary>
        public static Int32 LastPageNumber(this IList<XTemplateField> list)
        {
            Int32 i = 0;
            Int32 lastPageNumber = 0;
            for (i = 0; i < list.Count; i++)
            {
                if (list[i].pageNumber > lastPageNumber)
                {
                    lastPageNumber = list[i].pageNumber;
                }
            }
            return lastPageNumber;
        }
        /// <summary>
        /// Returns the first index whose four keys all match using string ==, which compares
        /// ordinally and treats two nulls as equal; returns -1 when none match.
        /// </summary>
        public static int IndexOf(this IList<XTemplateField> list, string publicName, int pageNumber, string bfo, string fuid)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].publicName == publicName && list[i].pageNumber == pageNumber && list[i].bfoFieldName == bfo && list[i].fuid == fuid)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same as the four-key overload, but the BFO field name is ignored.
        /// </summary>
        public static int IndexOf(this IList<XTemplateField> list, string publicName, int pageNumber, string fuid)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].publicName == publicName && list[i].pageNumber == pageNumber && list[i].fuid == fuid)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns null rather than an empty array when nothing matches, so callers must check for
        /// null before using the result.
        /// </summary>
        public static int[] IndicesOf(this IList<XTemplateField> list, string publicName)
        {
            List<int> myList = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].publicName == publicName)
                {
                    myList.Add(i);
                }
            }
            return myList.Count > 0 ? myList.ToArray() : null;
        }
    }
    public class XTemplateField
    {
        /// <summary>
        /// The field's position in its list at creation time; used here only in ToString.
        /// </summary>
        int mIndex = -1;
        string mDataID = "";
        int mPageNumber = 0;
        string mPublicName = "";
        string mBfoFieldName = ""; 
        string mFuid = "";
        bool mAddition = false;
        bool mRemoval = false;
        XmlNode mTextTargetNode = null;
        /// <summary>
        /// Every constructor path replaces this default value.
        /// </summary>
        Rectangle mRect = new Rectangle();
        StaticDataRule mRule;
        //below are the objects which will be bind to XTemplateField and is exposed as properies for other classes.  The tag object is for difference logic only.
        object mTag = null; //This used to be a string property, but is now being used as an arbiutrary object so more complex objects can be assigned.
        object mChangeLink = null; //For a changed field, the old field it replaces (XTemplateFieldCompare)

        public string dataID
        {
            get
            {
                return mDataID;
            }
        }
        public Int32 pageNumber
        {
            get
            {
                return mPageNumber;
            }
        }
        public string publicName
        {
            get
            {
                return mPublicName;
            }
        }
        public string bfoFieldName
        {
            get
            {
                return mBfoFieldName;
            }
        }
        public string fuid
        {
            get
            {
                return mFuid;
            }
        }
        public bool addition
        {
            get
            {
                return mAddition;
            }
            set
            {
                mAddition = value;
            }
        }
        public bool removal
        {
            get
            {
                return mRemoval;
            }
            set
            {
                mRemoval = value;
            }
        }
        public Rectangle rect
        {
            get
            {
                return mRect;
            }
        }
        public StaticDataRule rule 
        {
            get
            {
                return mRule;
            }
        }
        //This property used to be a string property, but is now being used as an arbiutrary object so more complex objects can be assigned.
        public object tag
        {
            get
            {
                return mTag;
            }
            set
            {
                mTag = value;
            }
        }
        //These may or be any more elegant, but they allow the Diff results to be stored within the XTemplateField object
        //used for difference logic
        public object changeLink //the old XTemplateField of a changed field
        {
            get
            {
                return mChangeLink;
            }
            set
            {
                mChangeLink = value;
            }
        }

        /// <summary>
        /// The rectangle comes from the Area node's Left, Top, Right and Bottom attributes, with X
        /// shifted by the optional AreaStartOffset. For example, Left=100, Top=50, Right=160,
        /// Bottom=70 and offset 10 give X=110, Y=50, width 60, height 20. The width uses the
        /// unshifted Left, so the offset moves the box without shrinking it.
        /// </summary>
        public XTemplateField(string _dataID, int _pageNumber, string _publicName, string _bfoFieldName, string _fuid, XmlNode textTargetNode, int index, StaticDataRule _rule)
        {
            mDataID = _dataID;
            mPageNumber = _pageNumber;
            mPublicName = _publicName;
            mBfoFieldName = _bfoFieldName;
            mFuid = _fuid;
            mIndex = index;
            mRule = _rule;
            mTextTargetNode = textTargetNode;
            if (textTargetNode != null)
            {
                XmlNode areaNode = textTargetNode["Area"];
                if (areaNode != null)
                {
                    // A missing coordinate attribute throws NullReferenceException, and a
                    // non-integer value throws FormatException.
                    int left = Int32.Parse(areaNode.Attributes["Left"].Value);
                    int top = Int32.Parse(areaNode.Attributes["Top"].Value);
                    int right = Int32.Parse(areaNode.Attributes["Right"].Value);
                    int bottom = Int32.Parse(areaNode.Attributes["Bottom"].Value);
                    XmlAttribute offsetAttr = textTargetNode.Attributes["AreaStartOffset"];
                    int startOffset = (offsetAttr != null) ? Int32.Parse(offsetAttr.Value) : 0;
                    mRect = new Rectangle(left + startOffset, top, right - left,bottom - top);
                }
                else
                {
                    mRect = new Rectangle(0, 0, 1, 1);
                }
            }
            else
            {
                mRect = new Rectangle(0, 0, 1, 1);
            }
        }
        public override string ToString()
        {
            // The index is padded to two digits: 7 prints as "07", while 123 stays "123".
            return "Index=" + mIndex.ToString().PadLeft(2, '0') + ";X=" + mRect.X + "; Y=" + mRect.Y + ";BFO=" + mBfoFieldName;
        }

        public  override int GetHashCode()
        {
            if (mTextTargetNode != null)
            {
                mTextTargetNode.GetHashCode();
            }
            // XOR of data id, page and fuid, so fields that agree on those three hash alike
            // whatever their names or positions.
            return mDataID.GetHashCode() ^ mPageNumber.GetHashCode() ^ mFuid.GetHashCode();
        }
    }

    /// <summary>
    /// A field list that is also its own comparer, so Sort can order fields by page and position
    /// using the list's yVariance.
    /// </summary>
    public class CFieldList : List<XTemplateField>, IComparer<XTemplateField>
    {
        /// <summary>
        /// Largest Y difference, in rectangle units, at which two fields still count as the same
        /// row.
        /// </summary>
        int mYVariance = 0;

        public int yVariance
        {
            get
            {
                return mYVariance;
            }
            set
            {
                mYVariance = value;
            }
        }
        /// <summary>
        /// Count is read before the add, so it equals the new field's index. The method returns the
        /// field just added.
        /// </summary>
        public XTemplateField Add(string dataID, int pageNumber, string publicName, string bfoFieldName, string fuid, XmlNode areaNode, StaticDataRule rule)
        {
            mYVariance = yVariance;
            this.Add(new XTemplateField(dataID, pageNumber, publicName, bfoFieldName, fuid, areaNode, Count, rule));
            return this[Count - 1];
        }
        /// <summary>
        /// Same result as the LastPageNumber extension: 0 for an empty list.
        /// </summary>
        public Int32 lastPageNumber
        {
            get
            {
                Int32 i = 0;
                Int32 lastPageNumber = 0;
                for (i = 0; i < Count; i++)
                {
                    if (this[i].pageNumber > lastPageNumber)
                    {
                        lastPageNumber = this[i].pageNumber;
                    }
                }
                return lastPageNumber;
            }
        }
        /// <summary>
        /// Same matching rule as the four-key IndexOf extension; returns -1 when none match.
        /// </summary>
        public int indexOf(string publicName, Int32 pageNumber, string bfo, string fuid)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].publicName == publicName && this[i].pageNumber == pageNumber && this[i].bfoFieldName == bfo && this[i].fuid == fuid)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns null, not an empty array, when no field has the name.
        /// </summary>
        public int[] indicesOf(string publicName)
        {
            List<int> myList = new List<int>();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].publicName == publicName)
                {
                    myList.Add(i);
                }
            }
            return myList.Count > 0 ? myList.ToArray() : null;
        }
        /// <summary>
        /// Hides List.Sort(), so this ordering applies only when called through a CFieldList
        /// reference. List sorting is not stable, so fields that compare equal may swap.
        /// </summary>
        public new void Sort()
        {
            base.Sort(this);
        }
        #region IComparer<XTemplateField> Members

        /// <summary>
        /// Orders by page first. Within a page, Y decides only when the Y difference exceeds
        /// mYVariance; otherwise X decides. For example, with yVariance 5, a field at Y=103, X=50
        /// sorts before one at Y=100, X=200 (same row, smaller X). If the first field is moved to
        /// Y=110, the offset of 10 exceeds 5, so the field at Y=100 sorts first.
        /// </summary>
        public int Compare(XTemplateField x, XTemplateField y)
        {
            Rectangle rectX = x.rect;
            Rectangle rectY = y.rect;
            if (x.pageNumber < y.pageNumber)
            {
                return -1;
            }
            else if (x.pageNumber > y.pageNumber)
            {
                return 1;
            }
            int yOffset = Math.Abs(rectX.Y - rectY.Y);
            if (yOffset > mYVariance && rectX.Y < rectY.Y)
            {
                return -1;
            }
            else if (yOffset > mYVariance && rectX.Y > rectY.Y)
            {
                return 1;
            }
            else if (rectX.X < rectY.X)
            {
                return -1;
            }
            else if (rectX.X > rectY.X)
            {
                return 1;
            }
            return 0;

        }

        #endregion
    }
}
