/*
 * An abstract organization node whose storage members are left to subclasses, while the base class
 * supplies the behaviour that walks the ParentOrg chain. IsSameOrg compares two organizations'
 * name paths up to their roots. The two GetInScope methods gather document ids and lines of
 * business from this organization and every ancestor. Subclasses can call OnPropertyChanged to
 * raise PropertyChanged to listeners.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Requirements.Repository.Base
{
    [DebuggerDisplay("Name = {Name}")]
    public abstract class OrganizationBase : Organization, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Each subclass supplies storage, lookup and creation for names, content items, documents,
        /// child organizations and lines of business; the hierarchy methods below read only
        /// DocumentIds, LinesOfBusiness and ParentOrg.
        /// </summary>
        public abstract String Name { get; set; }
        public abstract ReadOnlyCollection<ContentItem> ContentItems { get; }
        public abstract IList<Organization> ChildOrgs { get; }
        public abstract ReadOnlyCollection<String> DocumentIds { get; }
        public abstract IList<LineOfBusiness> LinesOfBusiness { get; }
        public abstract String OrgId { get; set; }
        public abstract Boolean SkipUpdate { get; set; }
        public abstract void AddDocument(RequirementsDocument doc);
        public abstract void UpdateDocument(RequirementsDocument doc);
        public abstract void UpdateContentItem(ContentItem item);
        public abstract RequirementsDocument GetRequirementsByDocumentId(String id);
        public abstract ContentItem GetContentItemByName(String name);
        public abstract Uri GetDocumentUri(String id);
        public abstract void AddContentItem(ContentItem item);
        public abstract ContentItem NewContentItem(String name, String contents);
        public abstract ContentItem NewContentItem(String name, ItemType type, Byte[] contents);
        public abstract LineOfBusiness NewLineOfBusiness(String id);
        public abstract LineOfBusiness OverrideLineOfBusiness(String id);
        public abstract void RemoveContentItem(String name);
        public abstract void RemoveDocument(String id);
        public abstract void RemoveLineOfBusiness(LineOfBusiness lob);
        public abstract ContentItem ResolveContentItem(String name);
        public abstract RequirementsDocument ResolveDocument(String id);
        public abstract Boolean ValidateNewLineOfBusiness(String id);

        /// <summary>
        /// Is the passed var the exact same path of organizations/offices as this var?
        /// </summary>
        /// <param name="org"></param>
        /// <returns></returns>
        public virtual bool IsSameOrg(Organization org)
        {
            // A name mismatch at any level ends the comparison with false, so two organizations
            // match only when every name along both parent chains is equal.
            if (Name == org.Name)
            {
                if (ParentOrg == null && org.ParentOrg == null)
                {
                    return true;
                }
                else if ((ParentOrg != null && org.ParentOrg == null) ||
                    (ParentOrg == null && org.ParentOrg != null))
                {
                    // One organization is a root and the other is not, so the paths have different
                    // lengths and cannot match.
                    return false;
                }
                else
                {
                    // Both have parents, so the comparison moves one level up; it ends at the
                    // first name mismatch or when either chain runs out of parents.
                    return ParentOrg.IsSameOrg(org.ParentOrg);
                }
            }
            return false;
        }

        public virtual Organization ParentOrg { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The event field is null when nobody has subscribed, so the check avoids invoking a
            // null delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members

        /// <summary>
        /// Repository that contains the organization.
        /// </summary>
        public virtual Repository Repository { get; protected set; }

        /// <summary>
        /// Gets the ids for all documents that exist at this level or above based on organization hierarchy.
        /// </summary>
        /// <returns></returns>
        public virtual ReadOnlyCollection<string> GetInScopeDocumentIds()
        {
            // A set, so an id listed at several levels appears once; the returned order is
            // whatever order the set yields, not hierarchy order.
            var docIds = new HashSet<string>();

            var cur = this as Organization;
            while (cur != null)
            {
                foreach (var docId in cur.DocumentIds)
                {
                    docIds.Add(docId);
                }
                // Walking stops after the root, whose ParentOrg is null.
                cur = cur.ParentOrg;
            }

            return new ReadOnlyCollection<string>(new List<string>(docIds));
        }

        /// <summary>
        /// Gets the lines of business that exist at this level or above based on organization hierarchy.
        /// </summary>
        /// <returns></returns>
        public virtual ReadOnlyCollection<LineOfBusiness> GetInScopeLinesOfBusiness()
        {
            // A list with a manual Id check rather than a set, so the first line of business seen
            // for an Id is kept and insertion order is preserved.
            var result = new List<LineOfBusiness>();
            Organization cur = this;
            while (cur != null)
            {
                IList<LineOfBusiness> lobs = cur.LinesOfBusiness;
                foreach (var lob in lobs)
                {
                    string lobId = lob.Id;
                    bool found = false;
                    // Linear search by Id; because the walk starts at this organization, a nearer
                    // level shadows an ancestor with the same Id. For example, a child with A and
                    // a parent with A and B yields the child's A followed by the parent's B.
                    foreach (var tempLob in result)
                    {
                        if (lobId == tempLob.Id)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == false)
                    {
                        result.Add(lob);
                    }
                }
                // Moving to the parent after each level means closer levels are always examined
                // before their ancestors.
                cur = cur.ParentOrg;
            }

            return new ReadOnlyCollection<LineOfBusiness>(result);
        }
    }
}
