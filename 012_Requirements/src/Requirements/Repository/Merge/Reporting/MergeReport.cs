/*
 * Builds a merge report from a RepositoryMerge and a list of ReportOrg entries. It writes the
 * report to XML, stamped with an MD5 hash, renders it to HTML through an XSLT resource, and reads
 * saved decisions back. It then applies those decisions to the existing repository. ComputeHash
 * must run before ImportDecisionsFromXml, because the import checks the saved originalHash against
 * the OriginalHash that ComputeHash records. The static helpers read and write the IncomingPath
 * element and the two include flags of a saved merge file, without needing a MergeReport instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Requirements.Repository;
using ResourcesLib;
using System.Xml.Xsl;

namespace Requirements.Repository.Merge.Reporting
{
    public class MergeReport
    {
        private RepositoryMerge mMerge;
        public RepositoryMerge Merge
        {
            get{ return mMerge;}
        }

        public MergeReport(RepositoryMerge merge)
        {
            mMerge = merge;
            Organizations = new List<ReportOrg>();
        }

        public IList<ReportOrg> Organizations
        {
            get;
            set;
        }

        /// <summary>
        /// Sums the conflict counts of every organization; an empty list gives 0.
        /// </summary>
        public int NumberOfConflictMergePoints
        {
            get
            {
                int c = 0;
                foreach (var org in Organizations)
                {
                    c += org.NumberOfConflictMergePoints;
                }
                return c;
            }
        }

        /// <summary>
        /// True when no organization reports incomplete decisions, so an empty list also gives
        /// true.
        /// </summary>
        public bool AllDecisionsComplete
        {
            get
            {
                foreach (var org in Organizations)
                {
                    if (!org.AllDecisionsComplete)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Records the hash of the report as it stands now; later saved decision files must carry
        /// this value as originalHash to be imported.
        /// </summary>
        public void ComputeHash()
        {
            XmlDocument doc = ToXml();
            OriginalHash = doc.DocumentElement.GetAttribute("hash");
        }
        public String OriginalHash
        {
            get;
            private set;
        }

        /// <summary>
        /// Serializes the merge flags and each organization, then hashes the serialized content.
        /// </summary>
        public XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement elem = doc.CreateElement("RepositoryMerge");
            elem.SetAttribute("IncludeContentItems", Merge.IncludeContentItems.ToString());
            elem.SetAttribute("IncludeAffectedDocItems", Merge.IncludeAffectedDocItems.ToString());

            foreach (ReportOrg org in Organizations)
            {
                elem.AppendChild(doc.ImportNode(org.ToXml(), true));
            }
            doc.AppendChild(elem);

            System.Security.Cryptography.MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // The hash is taken over the root before the hash and originalHash attributes are
            // added, so it covers only the flags and organization content.
            byte[] bStr = x.ComputeHash(System.Text.Encoding.ASCII.GetBytes(doc.InnerXml));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bStr.Length; ++i)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte MD5 result gives a
                // 32-character string.
                sb.AppendFormat("{0:x2}", bStr[i]);
            }
            elem.Attributes.Append(doc.CreateAttribute("hash")).Value = sb.ToString();
            // Carries the hash recorded by ComputeHash, so a saved file can later be matched back
            // to the merge it came from.
            elem.Attributes.Append(doc.CreateAttribute("originalHash")).Value = OriginalHash;
            return doc;
        }

        /// <summary>
        /// Refuses files with no originalHash or one differing from OriginalHash; if ComputeHash
        /// was never called, OriginalHash is null and any non-empty saved value fails the check.
        /// </summary>
        public void ImportDecisionsFromXml(XmlDocument doc)
        {
            String originalHash = doc.DocumentElement.GetAttribute("originalHash");
            if (originalHash == "")
            {
                throw new Exception("Could not verify the integrity of the saved merge report.");
            }
            if (originalHash != OriginalHash)
            {
                throw new Exception("The decisions from the merge file do not appear to be from the original merge or the files have been modified.");
            }

            XmlNodeList orgs = doc.DocumentElement.SelectNodes("Organization");
            // Organization elements are paired with Organizations by position, so the file must
            // list them in the same order ToXml wrote them.
            for (int i = 0; i < Organizations.Count; ++i)
            {
                Organizations[i].ImportDecisionsFromXml(orgs[i] as XmlElement, this);
            }
        }

        /// <summary>
        /// Rebuilds organizations from each Organization element of a saved report, independent of
        /// any RepositoryMerge.
        /// </summary>
        public static IList<ReportOrg> LoadReport(XmlDocument report)
        {
            List<ReportOrg> orgs = new List<ReportOrg>();
            foreach (XmlElement elem in report.DocumentElement.SelectNodes("Organization"))
            {
                orgs.Add(ReportOrg.LoadOrgFromXml(elem));
            }
            return orgs;
        }

        public XmlDocument ToHtml()
        {
            XmlDocument doc = ToXml();
            return ToHtml(doc);
        }

        /// <summary>
        /// Applies the ImpactReport XSLT resource to the given XML; disposing the writer completes
        /// the output before the document is returned.
        /// </summary>
        public XmlDocument ToHtml(XmlDocument xml)
        {
            XslCompiledTransform xform = new XslCompiledTransform();
            XmlDocument xformXsl = new XmlDocument();
            xformXsl.LoadXml(resourceWrapper.ImpactReport);
            xform.Load(xformXsl);

            XmlDocument htmlOutput = new XmlDocument();
            using (var writer = htmlOutput.CreateNavigator().AppendChild())
            {
                xform.Transform(xml, null, writer);
            }
            return htmlOutput;
        }

        /// <summary>
        /// Updates the existing repository's schemas from the incoming repository's schema file
        /// paths first, then applies each item's decision by its state.
        /// </summary>
        public void SaveDecisionsToRepository()
        {
            List<String> paths = new List<string>();
            foreach (Uri uri in this.mMerge.IncomingRepository.GetSchemaUris())
            {
                paths.Add(uri.LocalPath);
            }
            this.mMerge.ExistingRepository.UpdateSchemas(paths.ToArray());

            foreach (ReportOrg org in Organizations)
            {
                foreach (ReportItem item in org.Items)
                {
                    // Items already applied are skipped, so running this again does not reapply
                    // them.
                    if (item.MergeUpdateCompleted)
                    {
                        continue;
                    }
                    // New items are copied from the incoming organization of the same name into
                    // the existing one.
                    if (item.State == ReportItemState.New)
                    {
                        Organization existingOrg = this.Merge.ExistingRepository.GetOrganization(item.Organization.Name);
                        Organization importOrg = this.Merge.IncomingRepository.GetOrganization(item.Organization.Name);
                        if (item.ItemType == ReportItemType.Requirement)
                        {
                            existingOrg.AddDocument(importOrg.GetRequirementsByDocumentId(item.Name));
                        }
                        else if (item.ItemType == ReportItemType.ContentItem)
                        {
                            existingOrg.AddContentItem(importOrg.GetContentItemByName(item.Name));
                        }
                        else
                        {
                            throw new Exception("Unknown type of content object.");
                        }
                        item.MergeUpdateCompleted = true;
                    }
                    else if (item.State == ReportItemState.Deleted)
                    {
                        Organization existingOrg = this.Merge.ExistingRepository.GetOrganization(item.Organization.Name);
                        if (item.ItemType == ReportItemType.Requirement)
                        {
                            existingOrg.RemoveDocument(item.Name);
                        }
        				else if (item.ItemType == ReportItemType.ContentItem)
    					{
						    existingOrg.RemoveContentItem(item.Name);
    					}
                        item.MergeUpdateCompleted = true;
                    }
                    else if (item.State == ReportItemState.Updated)
                    {
                        // Updated items are applied breadth-first through their ripple effects, so
                        // changes that an item causes in others are written as well.
                        Queue<ReportItem> queue = new Queue<ReportItem>();
                        queue.Enqueue(item);
                        while (queue.Count > 0)
                        {
                            ReportItem cur = queue.Dequeue();
                            // An item reachable through several ripple paths is written only once,
                            // because it is marked completed on its first visit.
                            if (cur.MergeUpdateCompleted)
                            {
                                continue;
                            }
                            // Pending user edits in the compare model are processed before its
                            // Existing object is written back.
                            if (cur.CompareModel.Dirty)
                            {
                                cur.CompareModel.ProcessUserInput();
                            }
                            Organization existingOrg = this.Merge.ExistingRepository.GetOrganization(cur.Organization.Name);
                            if (cur.ItemType == ReportItemType.Requirement)
                            {
                                existingOrg.UpdateDocument((RequirementsDocument)cur.CompareModel.Existing);
                            }
                            else if (cur.ItemType == ReportItemType.ContentItem)
                            {
                                existingOrg.UpdateContentItem((ContentItem)cur.CompareModel.Existing);
                            }
                            else
                            {
                                throw new Exception("Unknown type of content object.");
                            }
                            cur.MergeUpdateCompleted = true;
                            foreach (ReportItem child in cur.RippleEffects)
                            {
                                queue.Enqueue(child);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The incoming repository must be a FileSystemRepository; its path is stored so that the
        /// merge can be reopened from the file.
        /// </summary>
        public void SaveMergeFile(String fileName)
        {
            XmlDocument doc = ToXml();
            AddIncomingPathToXml(doc, ((FileSystem.FileSystemRepository)this.Merge.IncomingRepository).RepositoryPath);
            doc.Save(fileName);
        }

        /// <summary>
        /// Replaces the text of an existing IncomingPath element or appends a new one, so repeated
        /// saves keep a single element; it is added after ToXml hashed the content, so it is not
        /// covered by the hash.
        /// </summary>
        public static void AddIncomingPathToXml(XmlDocument doc, String incomingPath)
        {
            XmlElement elem = doc.DocumentElement["IncomingPath"];
            if (elem == null)
            {
                elem = doc.CreateElement("IncomingPath");
                doc.DocumentElement.AppendChild(elem);
            }
            elem.InnerText = incomingPath;
        }

        public static String GetIncomingPathFromXml(String fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            return GetIncomingPathFromXml(doc);
        }

        /// <summary>
        /// Returns the trimmed path, or an empty string when the element is absent.
        /// </summary>
        public static String GetIncomingPathFromXml(XmlDocument doc)
        {
            XmlElement elem = doc.DocumentElement["IncomingPath"];
            if (elem != null)
            {
                return elem.InnerText.Trim();
            }
            return "";
        }
        
        public static bool GetIncludeContentItemsPropertyFromXml(String fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            return GetIncludeContentItemsPropertyFromXml(doc);
        }

        public static bool GetIncludeContentItemsPropertyFromXml(XmlDocument doc)
        {
            // ToXml writes bool.ToString values such as "True", which TryParse reads back; a
            // missing attribute comes back as an empty string.
            string includeChangesAttr = doc.DocumentElement.GetAttribute("IncludeContentItems");
            bool includeChanges;
            // If the attribute doesn't exist, just set them to false
            bool.TryParse(includeChangesAttr, out includeChanges);
            return includeChanges;
        }

        public static bool GetIncludeAffectedDocItemsFromXML(String fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            return GetIncludeAffectedDocItemsFromXML(doc);
        }

        public static bool GetIncludeAffectedDocItemsFromXML(XmlDocument doc)
        {
            // Works like the IncludeContentItems reader, for the IncludeAffectedDocItems flag that
            // ToXml writes.
            string includeAffectedDocsAttr = doc.DocumentElement.GetAttribute("IncludeAffectedDocItems");
            bool includeAffectedDocs;
            // If the attribute doesn't exist, just set them to false
            bool.TryParse(includeAffectedDocsAttr, out includeAffectedDocs);
            return includeAffectedDocs;
        }

    }
}
