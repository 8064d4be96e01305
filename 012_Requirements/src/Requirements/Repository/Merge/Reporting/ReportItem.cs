/*
 * Models one entry in a merge report as a tree: an item holds its own differences and a list of
 * ripple-effect items, each of which can hold further ripples. Decisions are recorded in each
 * DiffItem's Action, and NumberOfConflictMergePoints walks the whole tree counting those still at
 * None. ToXml writes the tree, nesting ripple organizations inside Differences elements.
 * LoadItemFromXml reads that shape back, and ImportDecisionsFromXml re-applies saved decisions by
 * position. Once all of an item's own decisions are made, RefreshDescendants reloads the existing
 * content and runs the merge again for each child organization.
 */
namespace Requirements.Repository.Merge.Reporting
{
    using Requirements.Repository.Merge.Reporting;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml;
    using Requirements.Repository.Base;

    [DebuggerDisplay("Name = {Name},Organization = {Organization.Name}")]
    public class ReportItem
    {
        public string Name { get; set; }
        public ReportItemState State { get; set; }
        public Organization Organization { get; set; }

        // These lists are filled in when a comparison is performed.
        public List<DiffItem> Differences { get; set; }
        public List<ReportItem> RippleEffects { get; set; }
        public bool MergeUpdateCompleted { get; set; }

        public CompareModel CompareModel { get; set; }

        public ReportItem RippleEffectParent { get; set; }
        public List<AffectedItem> affectedDocs { get; set; }
        public NoteItem Note { get; set; }

        /// <summary>
        /// Build a report item with specified type
        /// </summary>
        public ReportItem(ReportItemType type)
        {
            // Differences and RippleEffects start empty so counting and serialization can iterate
            // them right away; affectedDocs and Note stay null until assigned.
            this.ItemType = type;
            Differences = new List<DiffItem>();
            RippleEffects = new List<ReportItem>();
        }

        public ReportItemType ItemType { get; private set; }

        /// <summary>
        /// Number of merge points in this report that have the potential to conflict.
        /// This does not include merge points below change nodes.
        /// </summary>
        public int NumberOfConflictMergePoints
        {
            get
            {
                // Counts undecided differences here and in every ripple, recursively. For example,
                // two undecided differences here plus one in a single ripple gives 3.
                int tally = 0;
                foreach (DiffItem item in Differences)
                {
                    if (item.Action == DiffAction.None)
                    {
                        tally++;
                    }
                }
                foreach (ReportItem ripple in RippleEffects)
                {
                    tally += ripple.NumberOfConflictMergePoints;
                }
                return tally;
            }
        }

        /// <summary>
        /// True when all differences have an action set.
        /// </summary>
        public bool AllDecisionsComplete
        {
            get
            {
                // Only this item's own differences are checked, not its ripples, and an item with
                // no differences counts as complete.
                foreach (DiffItem item in Differences)
                {
                    if (item.Action == DiffAction.None)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Removes descendants and performs a merge comparison again.
        /// </summary>
        public void RefreshDescendants(MergeReport report)
        {
            // Old ripples are discarded before the merge calls below run again for each child
            // organization, each call receiving this item.
            RippleEffects.Clear();
            Organization org;
            // The organization is reloaded from the existing repository by name. Existing is then
            // replaced with the freshly fetched document or content item of the same Name before
            // user input is processed against it.
            org = report.Merge.ExistingRepository.GetOrganization(Organization.Name);
            if (CompareModel.Existing is RequirementsDocument)
            {
                CompareModel.Existing = org.GetRequirementsByDocumentId(Name);
            }
            else if (CompareModel.Existing is ContentItem)
            {
                CompareModel.Existing = new ContentItemCached(org.GetContentItemByName(Name));
            }
            else
            {
                // Only requirements documents and content items are handled; any other Existing
                // type stops the refresh with NotSupportedException.
                throw new NotSupportedException("Unknown content object type.");
            }
            CompareModel.ProcessUserInput();

            // Each child organization is merged by passing OriginalExisting, the refreshed
            // Existing and this item.
            foreach (Organization childOrg in org.ChildOrgs)
            {
                if (CompareModel.Existing is RequirementsDocument)
                {
                    report.Merge.MergeRequirementsDocument(CompareModel.OriginalExisting as RequirementsDocument, CompareModel.Existing as RequirementsDocument, childOrg, this);
                }
                else if (CompareModel.Existing is ContentItem)
                {
                    report.Merge.MergeContentItem(CompareModel.OriginalExisting as ContentItem, CompareModel.Existing as ContentItem, childOrg, this);
                }
                else
                {
                    throw new NotSupportedException("Unknown content object type.");
                }
            }
        }

        /// <summary>
        /// Converts this item to an xml element.
        /// </summary>
        public XmlElement ToXml()
        {
            // Each call creates a new XmlDocument with the Item element as its root, so the
            // returned element belongs to that document. A caller appending it to another document
            // has to import it first.
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("Item");
            element.SetAttribute("Name", Name);
            element.SetAttribute("State", State.ToString());
            element.SetAttribute("Type", ItemType.ToString());

            //Note
            if (Note != null)
            {
                XmlElement note = doc.CreateElement("Note");
                note.SetAttribute("Name", Note.noteName);
                note.SetAttribute("Text", Note.noteText);
                element.AppendChild(note);
            }

            //Differences
            if (Differences.Count() > 0)
            {
                XmlElement node = doc.CreateElement("Differences");
                foreach (DiffItem ddi in Differences)
                {
                    // ImportNode copies each difference's element into this document, because a
                    // node owned by another document cannot be appended directly.
                    node.AppendChild(doc.ImportNode(ddi.ToXml(), true));
                }
                element.AppendChild(node);
            }

            //Affected Docs
            if (affectedDocs != null && affectedDocs.Count() > 0)
            {
                XmlElement node = doc.CreateElement("AffectedDocs");
                foreach (AffectedItem item in affectedDocs)
                {
                    XmlElement noderpt = doc.CreateElement("AffectedDoc");
                    noderpt.SetAttribute("Name", item.itemName);
                    noderpt.SetAttribute("Organization", item.orgName);
                    noderpt.SetAttribute("SourceDescription", item.srcDescrip);
                    node.AppendChild(noderpt);
                }
                element.AppendChild(node);
            }

            //Affected Items
            if (RippleEffects.Count() > 0)
            {
                XmlElement ripples = doc.CreateElement("AffectedItems");
                foreach (ReportItem rpt in RippleEffects)
                {
                    // Each ripple becomes an Organization element; its nested ripples are written
                    // inside its Differences element, not in another AffectedItems group.
                    ripples.AppendChild(RippleEffectToXml(doc, rpt));
                }
                // Organization elements with no Differences anywhere beneath them are removed, and
                // AffectedItems is attached only if something remains.
                foreach (XmlNode unresolvedNode in ripples.SelectNodes("descendant::Organization[not(descendant::Differences)]"))
                {
                    unresolvedNode.ParentNode.RemoveChild(unresolvedNode);
                }
                if (ripples.HasChildNodes)
                {
                    element.AppendChild(ripples);
                }
            }

            doc.AppendChild(element);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Adds decision values to this report based on the xml element.
        /// </summary>
        internal void ImportDecisionsFromXml(XmlElement element, MergeReport report)
        {
            // Saved Difference elements are paired with Differences by position, so the XML must
            // list them in the same order that ToXml wrote them.
            XmlNodeList differences = element.SelectNodes("Differences/Difference");
            for (int i = 0; i < Differences.Count; i++)
            {
                Differences[i].ImportDecisionsFromXml((XmlElement)differences[i]);
            }
            // When all of this item's own decisions are set, the ripples are rebuilt first, so the
            // saved ripple decisions below are applied to the regenerated items.
            if (AllDecisionsComplete)
            {
                RefreshDescendants(report);
            }
            // The union matches top-level AffectedItems organizations and organizations nested in
            // Differences, in document order. These are again paired with RippleEffects by index.
            XmlNodeList organizations = element.SelectNodes("AffectedItems/Organization | Differences/Organization");
            for (int i = 0; i < RippleEffects.Count; i++)
            {
                RippleEffects[i].ImportDecisionsFromXml((XmlElement)organizations[i], report);
            }
        }

        /// <summary>
        /// Adds note values to this report based on the xml element.
        /// </summary>
        internal void ImportNoteFromXml(XmlElement element, MergeReport report)
        {
            // If there is no Note element, any existing Note is left unchanged.
            XmlElement note = element.SelectSingleNode("Note") as XmlElement;
            if (note != null)
            {
                Note = NoteItem.ImportNoteFromXml(note);
            }
        }

        /// <summary>
        /// Creates a report item from the supplied xml.
        /// </summary>
        /// <param name="element">Must contain a single Item element with name, state, and type attributes</param>
        internal static ReportItem LoadItemFromXml(XmlElement element, ReportItemType? parentType, ReportItemState? parentState)
        {
            string typestring = element.GetAttribute("Type");
            // Top-level items read Type and State from attributes, and Enum.Parse throws on a
            // missing or unknown name. Nested organizations inherit both values from the parent,
            // since RippleEffectToXml writes only a Name.
            ReportItemType type = (parentType == null ? (ReportItemType)Enum.Parse(typeof(ReportItemType), typestring) : parentType.Value);
            ReportItem item = new ReportItem(type);
            // For a nested organization this holds the organization name, and the Organization
            // property is left null.
            item.Name = element.GetAttribute("Name");
            item.State = (parentState == null ? (ReportItemState)Enum.Parse(typeof(ReportItemState), element.GetAttribute("State")) : parentState.Value);

            foreach (XmlElement diffElement in element.SelectNodes("Differences/Difference"))
            {
                item.Differences.Add(DiffItem.LoadDecisionFromXml(diffElement));
            }
            // Recursion builds the ripple tree from both AffectedItems/Organization and
            // Differences/Organization, matching the nesting that ToXml produces.
            foreach (XmlElement organization in element.SelectNodes("AffectedItems/Organization | Differences/Organization"))
            {
                item.RippleEffects.Add(LoadItemFromXml(organization, item.ItemType, item.State));
            }
            //Note Item
            XmlElement note = element.SelectSingleNode("Note") as XmlElement;
            if (note != null)
            {
                item.Note = NoteItem.ImportNoteFromXml(note);
            }
            return item;
        }

        /// <summary>
        /// Recursive: every Organization gets a Differences child, even an empty one, which holds
        /// its differences followed by its sub-ripples.
        /// </summary>
        private XmlElement RippleEffectToXml(XmlDocument doc, ReportItem item)
        {
            XmlElement organization = doc.CreateElement("Organization");
            organization.SetAttribute("Name", item.Organization.Name);
            XmlElement differences = doc.CreateElement("Differences");
            organization.AppendChild(differences);
            foreach (DiffItem ddi in item.Differences)
            {
                differences.AppendChild(doc.ImportNode(ddi.ToXml(), true));
            }
            foreach (ReportItem subitem in item.RippleEffects)
            {
                differences.AppendChild(RippleEffectToXml(doc, subitem));
            }
            return organization;
        }
    }
}
