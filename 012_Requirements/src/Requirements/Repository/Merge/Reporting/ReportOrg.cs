using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Requirements.Repository.Merge.Reporting
{
    /// <summary>
    /// The report items of one organization of the incoming repository: &lt;Organization Name&gt;
    /// with one Item element each, in the order of Items.
    /// </summary>
    public class ReportOrg
    {
        public ReportOrg()
        {
            Items = new List<ReportItem>();
        }

        public string Name { get; set; }
        public IList<ReportItem> Items { get; set; }

        /// <summary>The differences still without a decision, in the items and where they ripple.</summary>
        public int NumberOfConflictMergePoints
        {
            get { return Items.Sum(item => item.NumberOfConflictMergePoints); }
        }

        public bool AllDecisionsComplete
        {
            get { return NumberOfConflictMergePoints == 0; }
        }

        public XmlNode ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("Organization");
            element.SetAttribute("Name", Name);
            foreach (ReportItem item in Items)
            {
                element.AppendChild(doc.ImportNode(item.ToXml(), true));
            }
            doc.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Takes the notes and, for the items that were compared, the decisions of the Item
        /// elements, matched by position.
        /// </summary>
        public void ImportDecisionsFromXml(XmlElement element, MergeReport report)
        {
            XmlNodeList items = element.SelectNodes("Item");
            for (int i = 0; i < Items.Count; i++)
            {
                XmlElement itemElement = (XmlElement)items[i];
                if (Items[i].CompareModel != null)
                {
                    Items[i].ImportDecisionsFromXml(itemElement, report);
                }
                Items[i].ImportNoteFromXml(itemElement, report);
            }
        }

        public static ReportOrg LoadOrgFromXml(XmlElement element)
        {
            ReportOrg org = new ReportOrg();
            org.Name = element.GetAttribute("Name");
            foreach (XmlElement item in element.SelectNodes("Item"))
            {
                org.Items.Add(ReportItem.LoadItemFromXml(item, null, null));
            }
            return org;
        }
    }
}
