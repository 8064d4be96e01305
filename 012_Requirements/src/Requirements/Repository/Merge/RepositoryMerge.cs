using Requirements.Repository.Merge.Reporting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Requirements.Repository.Merge
{
    public class RepositoryMerge
    {
        /// <summary>
        /// Org name that the forced base-change rules test against.
        /// </summary>
        public const string kBaseContentOrg = "ORG.LorraRel.Root";

        public bool ForceTALLENEXChanges { get; set; }
        public bool IncludeContentItems { get; set; }
        public bool IncludeAffectedDocItems { get; set; }
        public bool NarrowImpactResults { get; set; }

        public List<string> RemovedOrgs { get; set; }
        public List<string> DocsToAnalyze { get; set; }
        
        private bool AbortProcess
        {
            // Without a worker, a run can never be aborted.
            get { return mWorker != null && mWorker.CancellationPending == true; }
        }

        private MergeReport m_report;
        private BackgroundWorker mWorker;
        private int mDoneCount;
        private int mObjectCount;

        /// <summary>
        /// True applies merged changes. False only builds the impact report.
        /// </summary>
        private bool m_merge = true;

        public RepositoryMerge(Repository incoming, Repository existing)
        {
            // defaults
            ForceTALLENEXChanges = true;
            IncludeContentItems = true;
            IncludeAffectedDocItems = true;
            NarrowImpactResults = false;

            IncomingRepository = incoming;
            ExistingRepository = existing;
        }

        public MergeReport Merge()
        {
            if (IncomingRepository == null || ExistingRepository == null)
            {
                throw new Exception("Incoming and existing repositories cannot be null.");
            }

            // Must come first. It throws on orgs with conflicting levels and creates any missing
            // orgs in the existing repository, which ProcessOrganization relies on when it looks
            // them up by name.
            VerifyStructure(IncomingRepository, ExistingRepository);

            m_report = new Requirements.Repository.Merge.Reporting.MergeReport(this);
            mDoneCount = 0;
            mObjectCount = 0;

            // The total counts only incoming documents, content items and lines of business, and
            // is used only for progress.
            foreach (Organization org in IncomingRepository.AllOrganizations)
            {
                mObjectCount += org.DocumentIds.Count;
                mObjectCount += org.ContentItems.Count;
                mObjectCount += org.LinesOfBusiness.Count;
            }

            foreach (Organization org in IncomingRepository.RootOrganizations)
            {
                ProcessOrganization(org);
            }

            // The hash is computed after every org has been walked. An aborted run hashes only the
            // items gathered so far.
            m_report.ComputeHash();

            return m_report;
        }

        public MergeReport DetermineImpact()
        {
            // The report-only flag is never set back to true. Later Merge calls on this instance
            // also run in report-only mode.
            m_merge = false;

            Merge();

            return m_report;
        }

        public BackgroundWorker CreateBackgroundWorker(bool reportOnly)
        {
            // reportOnly true means no changes are applied. Differences are only gathered for the
            // report.
            m_merge = !reportOnly;

            mWorker = new BackgroundWorker();
            mWorker.WorkerReportsProgress = true;
            mWorker.WorkerSupportsCancellation = true;
            mWorker.DoWork += new DoWorkEventHandler(mWorker_DoWork);
            mWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(mWorker_RunWorkerCompleted);
            return mWorker;
        }

        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = Merge();

            // Merge returns early with a partial report when cancelled. Setting Cancel makes
            // reading RunWorkerCompletedEventArgs.Result throw, so a partial report is never read
            // as complete.
            if (mWorker.CancellationPending == true)
            {
                e.Cancel = true;
            }
        }

        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With the worker cleared, later direct Merge calls neither report progress nor see a
            // stale cancellation.
            mWorker = null;
        }

        public void MergeRequirementsDocument(RequirementsDocument commonBase,
            RequirementsDocument incoming,
            Organization org,
            ReportItem mergeItem)
        {
            MergeRequirementsDocument(commonBase, incoming, org, true, mergeItem);
        }

        protected void MergeRequirementsDocument(RequirementsDocument commonBase,
            RequirementsDocument incoming,
            Organization org,
            bool checkIncoming,
            ReportItem mergeItem)
        {
            // Incoming organization can be null
            Organization incomingOrg = null;

            if (AbortProcess == true)
            {
                return;
            }

            if (checkIncoming == true)
            {
                // First check to see if our organization exists in the incoming repository
                incomingOrg = IncomingRepository.GetOrganization(org.Name);

                // If the incoming repository defines this document for the same org,
                // ProcessOrganization reaches it directly, so the ripple pass returns to avoid
                // merging it twice.
                if (incomingOrg != null)
                {
                    try
                    {
                        // If it does exist, check to see if the document exists in the incoming repository. If it
                        // does, we should have handled the merge already...so return so we don't do it again.
                        incomingOrg.GetRequirementsByDocumentId(incoming.Id);
                        return;
                    }
                    catch (NameDoesNotExistException)
                    { }
                }
            }

            try
            {
                RequirementsDocument current = org.GetRequirementsByDocumentId(incoming.Id);
                // On the ripple pass, an org missing from the incoming repository keeps its copy
                // untouched unless that copy is marked Override.
                if ((checkIncoming == true) &&
                    (incomingOrg == null) &&
                    (current.Override == false))
                {
                    // the document is the same, so there is no changes
                    // or it doesn't exist in a lower org, so we should skip it
                    return;
                }

                // Read before ProcessUserInput, so children of this org are compared against this
                // org's document as it stood before the merge.
                RequirementsDocument parentHistory = org.GetRequirementsByDocumentId(incoming.Id);
                CompareModel model = BuildCompareModel(commonBase, incoming, current, ForceTALLENEXChanges);
                model.OriginalExisting = org.GetRequirementsByDocumentId(incoming.Id);

                // In report-only mode, every diff that already has an action is switched to
                // UseIncoming. Diffs still at None stay None, so they still count as unresolved
                // below.
                if (m_merge == false)
                {
                    foreach (DiffItem diff in model.Differences)
                    {
                        if (diff.Action != DiffAction.None)
                        {
                            diff.Action = DiffAction.UseIncoming;
                        }
                    }
                }

                if (model.Differences.Count > 0)
                {
                    // Changes are applied in three cases: in report-only mode once every diff here
                    // has an action, in the base content org when forcing is on, or when every diff
                    // here and every ancestor merge point has an action.
                    if ((m_merge == false && AreDifferencesResolved(model.Differences)) || ((ForceTALLENEXChanges && current.Organization == kBaseContentOrg) ||
                        (AreDifferencesResolved(model.Differences) && AreMergePointsResolved(mergeItem))))
                    {
                        model.ProcessUserInput();
                    }
                }

                ReportItem mergeNext;
                if (checkIncoming == true)
                {
                    mergeNext = new ReportItem(ReportItemType.Requirement);
                    mergeNext.Name = mergeItem.Name;
                    mergeNext.Organization = org;
                    // The ripple item carries the model's differences only when the chain above
                    // the parent item is resolved, or when this is report-only.
                    if ((m_merge == false) || (AreMergePointsResolved(mergeItem.RippleEffectParent)))
                    {
                        mergeNext.Differences.AddRange(model.Differences);
                    }
                    mergeNext.CompareModel = model;
                    mergeNext.RippleEffectParent = mergeItem;

                    mergeItem.RippleEffects.Add(mergeNext);

                    if (model.Differences.Count() > 0)
                    {
                        mergeItem.State = ReportItemState.Updated;
                    }
                    else
                    {
                        mergeItem.State = ReportItemState.Same;
                    }

                    mergeItem = mergeNext;
                } 
                else
                {
                    // The document exists in both repositories
                    if (model.Differences.Count() > 0)
                    {
                        mergeItem.Differences.AddRange(model.Differences);
                        mergeItem.State = ReportItemState.Updated;
                    }
                    else
                    {
                        mergeItem.State = ReportItemState.Same;
                    }
                    mergeItem.CompareModel = model;
                }
                // For every child organization, merge those children with our document
                foreach (Organization childOrg in org.ChildOrgs)
                {
                    // RemovedOrgs is read only when NarrowImpactResults is true, and it must be
                    // non-null in that case. Removed orgs and everything under them are skipped.
                    if (NarrowImpactResults == false ||
                        RemovedOrgs.Contains(childOrg.Name) == false)
                    {
                        // Each child merges with this org's pre-merge document as the common base
                        // and the merged result as its incoming version. That pushes the change
                        // down one level at a time.
                        MergeRequirementsDocument(parentHistory, (RequirementsDocument)model.Existing, childOrg, mergeItem);
                    }
                }
            }
            catch (NameDoesNotExistException)
            {
                // the document doesn't exist in our org, but perhaps it does lower
                foreach (Organization childOrg in org.ChildOrgs)
                {
                    if (NarrowImpactResults == false ||
                        RemovedOrgs.Contains(childOrg.Name) == false)
                    {
                        MergeRequirementsDocument(commonBase, incoming, childOrg, mergeItem);
                    }
                }
            }
        }

        private bool AreMergePointsResolved(ReportItem item)
        {
            if (item == null)
            {
                return true;
            }

            if (AreDifferencesResolved(item.Differences) == false)
            {
                return false;
            }

            return AreMergePointsResolved(item.RippleEffectParent);
        }

        private bool AreDifferencesResolved(IList<DiffItem> diffs)
        {
            foreach (DiffItem diff in diffs)
            {
                if (diff.Action == DiffAction.None)
                {
                    return false;
                }
            }

            return true;
        }

        public void MergeContentItem(ContentItem commonBase, ContentItem incoming,
            Organization org, ReportItem mergeItem)
        {
            MergeContentItem(commonBase, incoming, org, true, mergeItem);
        }

        protected void MergeContentItem(ContentItem commonBase, ContentItem incoming,
            Organization org, bool checkIncoming, ReportItem mergeItem)
        {
            if (AbortProcess == true)
            {
                return;
            }

            // If the incoming repository already has this item in this org, ProcessOrganization
            // handles it there. Returning here prevents a second merge.
            if (checkIncoming == true)
            {
                Organization incomingOrg = IncomingRepository.GetOrganization(org.Name);
                if (incomingOrg != null)
                {
                    var existingContent = incomingOrg.GetContentItemByName(incoming.Name);
                    if (existingContent != null)
                        return;
                }
            }

            ContentItem current = org.GetContentItemByName(incoming.Name);
            if (current != null)
            {
                // The Item exists in our organization...now does it exist in 
                // an organization below us?  If so, we need to check and see
                // if the child copies of the item are different from our local copy...
                // if so, we need to inform the copies that their base copy is now changed
                // and they need to deal with it...the best way to deal with
                // this is to mark their copy as different from their locally stored copy...
                // we achieve this (for now) by storing our original copy of the share
                // item as their incoming copy...
                ContentItem parentHistory = 
                    new Requirements.Repository.Base.ContentItemCached(current);
                CompareModel model = 
                    BuildCompareModel(commonBase, incoming, current, ForceTALLENEXChanges);
                
                // the incoming version of the item is the version in its original state!
                // we set this to the item from our local org...since we are about to break
                // the ties between the items!
                model.OriginalExisting = org.GetContentItemByName(incoming.Name);

                if (m_merge == false)
                {
                    foreach (DiffItem diff in model.Differences)
                    {
                        if (diff.Action != DiffAction.None)
                        {
                            diff.Action = DiffAction.UseIncoming;
                        }
                    }
                }

                if (model.Differences.Count > 0)
                {
                    // Unlike the document path, this tests the org name rather than the item's
                    // organization field.
                    if ((m_merge == false && AreDifferencesResolved(model.Differences)) || ((ForceTALLENEXChanges && org.Name == kBaseContentOrg) ||
                        (AreDifferencesResolved(model.Differences) && AreMergePointsResolved(mergeItem))))
                    {
                        model.ProcessUserInput();
                    }
                }

                ReportItem mergeNext;
                if (checkIncoming == true)
			    {
                    mergeNext = new ReportItem(ReportItemType.ContentItem);
                    mergeNext.Name = mergeItem.Name;
                    mergeNext.Organization = org;
                    mergeNext.Differences = new List<DiffItem>();
                    if ((m_merge == false) || (AreMergePointsResolved(mergeItem.RippleEffectParent)))
                    {
                        mergeNext.Differences.AddRange(model.Differences);
                    }
                    mergeNext.CompareModel = model;
                    mergeNext.RippleEffectParent = mergeItem;

                    mergeItem.RippleEffects.Add(mergeNext);

                    mergeItem = mergeNext;
                }
                else
                {
                    // The document exists in both repositories
                    if (model.Differences.Count() > 0)
                    {
                        mergeItem.Differences.AddRange(model.Differences);
                        mergeItem.State = ReportItemState.Updated;
                    }
                    else
                    {
                        mergeItem.State = ReportItemState.Same;
                    }

                    mergeItem.CompareModel = model;
                }
                // For every child organization, merge those children with our document
                foreach (Organization childOrg in org.ChildOrgs)
                {
                    if (NarrowImpactResults == false ||
                        RemovedOrgs.Contains(childOrg.Name) == false)
                    {
                        MergeContentItem(parentHistory, (ContentItem)model.Existing, childOrg, 
                            mergeItem);
                    }
                }
            }
            else
            {
                // the document doesn't exist in our org, but perhaps it does lower
                foreach (Organization childOrg in org.ChildOrgs)
                {
                    if (NarrowImpactResults == false ||
                        RemovedOrgs.Contains(childOrg.Name) == false)
                    {
                        MergeContentItem(commonBase, incoming, childOrg, mergeItem);
                    }
                }
            }
        }

        protected void ProcessOrganization(Organization org)
        {
            // Added a list of dynamic requirement documents for content item references
            List<DynamicRequirementsDocument> contRefs = new List<DynamicRequirementsDocument>();
            // Create an empty, new report organization
            ReportOrg reportOrg = new Requirements.Repository.Merge.Reporting.ReportOrg();
            reportOrg.Name = org.Name;
            m_report.Organizations.Add(reportOrg);
            
            // Create a copy of our 
            List<string> requirementsDocs = org.DocumentIds.ToList();

            // Never null here, because VerifyStructure built every incoming org in the existing
            // repository.
            Organization existingOrg = ExistingRepository.GetOrganization(org.Name);

            // This is the union of incoming and existing ids. Ids found only in the existing org
            // come out as Deleted below.
            foreach (string reqDoc in existingOrg.DocumentIds)
            {
                if (!requirementsDocs.Contains(reqDoc))
                    requirementsDocs.Add(reqDoc);
            }

            // Document references are gathered once per org from the whole existing repository, so
            // this can be costly when the flag is on.
            if (IncludeAffectedDocItems)
                contRefs = GetContentReferenceList(existingOrg.Repository);

            foreach (string reqDoc in requirementsDocs)
            {
                OnProgressChanged(reqDoc);

                if (AbortProcess == true)
                {
                    return;
                }

                // Create an empty report item
                ReportItem item = new Requirements.Repository.Merge.Reporting.ReportItem(ReportItemType.Requirement);
                item.Name = reqDoc;
                item.Organization = org;

                // If we are doing an exception report, we need to do it this way
                RequirementsDocument incoming = null;
                try
                {
                    incoming = org.GetRequirementsByDocumentId(reqDoc);
                }
                catch (NameDoesNotExistException)
                {
                    item.State = ReportItemState.Deleted;
                }

                if (incoming != null)
                {
                    // check the other repository
                    try
                    {
                        var existing = existingOrg.GetRequirementsByDocumentId(reqDoc);
                        // This runs with checkIncoming false, so the report item is filled in
                        // directly and ripple effects hang beneath it.
                        MergeRequirementsDocument(existing, incoming, existingOrg, false, item);
                    }
                    catch (NameDoesNotExistException)
                    {
                        item.State = ReportItemState.New;
                    }

                    //if we want to find the requirement/content items that the checked one affects...
                    if((IncludeAffectedDocItems == true) && item.State != ReportItemState.New
                        && item.State != ReportItemState.Same)
                    {
                        item.affectedDocs = new List<AffectedItem>();
                        //for every requirement that has content items...
                        foreach(DynamicRequirementsDocument d in contRefs)
                        {
                            List<System.Xml.XmlElement> contRefDocs = d.Outline.GetContentReferences();

                            foreach(XmlElement e in contRefDocs)
                            {
                                //check to see if this content item refers to the one that was chosen...
                                string sourceDoc = e.GetAttribute("sourceDocumentID");
                                // This matches on the sourceDocumentID attribute of each content
                                // reference in the document outline.
                                if(sourceDoc == reqDoc)
                                {
                                    //if the item is in fact a refferring to the chosen requirement then add it to the list.
                                    AffectedItem newAffectedDoc = new AffectedItem();
                                    newAffectedDoc.itemName = d.Id;
                                    newAffectedDoc.orgName = d.Organization;
                                    newAffectedDoc.srcDescrip = e.GetAttribute("sourceDescription");
                                    item.affectedDocs.Add(newAffectedDoc);
                                }
                            }
                        }
                    }
                }

                // When narrowing, an item is reported only if it is itself in DocsToAnalyze or
                // affects one. The kept item's affected list is pruned to those entries only.
                if (NarrowImpactResults == true &&
                     DocsToAnalyze.Count > 0)
                {
                    //new comment, need to determine the overall affect after we have determined the initial affects.
                    //are we odifying this doc...
                    if (DocsToAnalyze.Contains(item.Name))
                    {
                        reportOrg.Items.Add(item);
                    }
                    else if (item.affectedDocs != null)
                    {
                        //otherwise lets check to see if it affects one of the requirements that we're moifying...
                        List<AffectedItem> itemsToAnalyze = new List<AffectedItem>();
                        List<AffectedItem> itemsToKeep = new List<AffectedItem>();

                        foreach (AffectedItem ai in item.affectedDocs)
                        {
                            if (DocsToAnalyze.Contains(ai.itemName))
                            {
                                //this item affects one of the requirements that we're modifying
                                itemsToAnalyze.Add(ai);
                            }
                            else
                            {
                                //this item affects some other requirement that we're not planning on altering
                                itemsToKeep.Add(ai);
                            }
                        }

                        //does this item affect any of the "to be modified" requirements
                        if (itemsToAnalyze.Count > 0)
                        {
                            //well it does affect the ttbm requirements so we have to report on it
                            //but lets clean up the list of affected items to just contain the ones
                            //that relate to us.
                            foreach (AffectedItem delItem in itemsToKeep)
                            {
                                item.affectedDocs.Remove(delItem);
                            }

                            reportOrg.Items.Add(item);
                        }
                    }
                }
                else
                {
                    reportOrg.Items.Add(item);
                }
                // Progress counts every item visited, including ones the narrowing filter leaves
                // out of the report.
                mDoneCount++;

            }

            // Now we need to process content items... :(
            if (IncludeContentItems == true)
            {
                List<ContentItem> allItems = new List<ContentItem>();
                // Only examine local items from our main org (this will ensure we get shared items)
                List<ContentItem> contentItems = new List<ContentItem>();
                // Only the incoming org's own content items are taken here, which keeps shared
                // items attributed to the org that defines them.
                contentItems.AddRange(org.ContentItems);

                //if a content item that was in the merge repository is NOT in the new repository, 
                //it means its been deleted, so lets add it to the list of content items in this 
                //organization...
                foreach (ContentItem ci in existingOrg.ContentItems)
                {
                    bool exists = false;
                    foreach (ContentItem ci2 in contentItems)
                    {
                        if (ci2.Name.Equals(ci.Name))
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (exists == false)
                    {
                        // This sets a flag on the existing repository's own item object, so the
                        // mark stays after the merge.
                        ci.isDeleted = true;
                        contentItems.Add(ci);
                    }
                }

                //AsItem's
                foreach (LineOfBusiness lob in org.LinesOfBusiness)
                {
                    // Lines of business go through the same content item path.
                    contentItems.Add(lob);
                }

                if (IncludeAffectedDocItems == true)
                {
                    //add a list of existing items in the merge repository.
                    //to determine how many item are affected by the deletion...
                    allItems = GetAllContentItems(existingOrg.Repository);
                }

                foreach (ContentItem contentItem in contentItems)
                {
                    OnProgressChanged(contentItem.Name);

                    if (AbortProcess == true)
                    {
                        return;
                    }

                    // Create an empty report item
                    ReportItem item = new Requirements.Repository.Merge.Reporting.ReportItem(ReportItemType.ContentItem);
                    item.Name = contentItem.Name;
                    item.Organization = org;

                    ContentItem incoming = null;
                    
                    // Deleted items have no incoming version, so incoming stays null for them.
                    if (contentItem.isDeleted == false)
                        incoming = contentItem;
                    
                    // check for the same name in another repository
                    ContentItem existing = existingOrg.GetContentItemByName(contentItem.Name);
                    // An item that also lacks an existing copy is reported as New, whatever its
                    // deleted flag says.
                    if (existing == null)
                    {
                        item.State = ReportItemState.New;
                    }
                    else if (incoming == null)
                        //if both items don't exist or only the merge content item exists
                        //then we know that it has been deleted from the new repository...
                    {
                        item.State = ReportItemState.Deleted;
                        // The deleted item is kept as incoming so later steps still have an object
                        // to work with.
                        incoming = contentItem;
                    }
                    else
                    {
                        // This is the same direct-report call as for documents: checkIncoming
                        // false, so the item is filled in directly.
                        MergeContentItem(existing, incoming, existingOrg, false, item);
                    }

                    //if we want to find the requirement items that reference the content item that we've determined is new....
                    if ((IncludeAffectedDocItems == true) &&
                        item.State != ReportItemState.New &&
                        item.State != ReportItemState.Same)
                    {
                        item.affectedDocs = new List<AffectedItem>();
                        //per node comparison.
                        foreach (ContentItem ci in allItems)
                        {//for every content item that contains a reference to the item that we've decided is new.
                            // childItems is filled in by GetAllContentItems, which keeps only
                            // items that have at least one reference.
                            if (ci.childItems.Contains(contentItem.Name))
                            {
                                //if the item is in fact a refferring to the chosen content item then add it to the list.
                                AffectedItem newAffectedDoc = new AffectedItem();
                                newAffectedDoc.itemName = ci.Name;
                                newAffectedDoc.orgName = ci.Organization;
                                item.affectedDocs.Add(newAffectedDoc);
                            }
                        }
                    }

                    if (NarrowImpactResults == true &&
                            DocsToAnalyze.Count > 0)
                    {
                        //new comment, need to determine the overall affect after we have determined the initial affects.
                        //are we odifying this doc...
                        if (DocsToAnalyze.Contains(item.Name))
                        {
                            reportOrg.Items.Add(item);
                        }
                        else if(item.affectedDocs != null)
                        {
                            //otherwise lets check to see if it affects one of the requirements that we're moifying...
                            List<AffectedItem> itemsToAnalyze = new List<AffectedItem>();
                            List<AffectedItem> itemsToKeep = new List<AffectedItem>();

                            foreach (AffectedItem ai in item.affectedDocs)
                            {
                                if (DocsToAnalyze.Contains(ai.itemName))
                                {
                                    //this item affects one of the requirements that we're modifying
                                    itemsToAnalyze.Add(ai);
                                }
                                else
                                {
                                    //this item affects some other requirement that we're not planning on altering
                                    itemsToKeep.Add(ai);
                                }
                            }

                            //does this item affect any of the "to be modified" requirements
                            if(itemsToAnalyze.Count > 0)
                            {
                                //well it does affect the ttbm requirements so we have to report on it
                                //but lets clean up the list of affected items to just contain the ones
                                //that relate to us.
                                foreach (AffectedItem delItem in itemsToKeep)
                                {
                                    item.affectedDocs.Remove(delItem);
                                }

                                reportOrg.Items.Add(item);
                            }
                        }
                    }
                    else
                    {
                        reportOrg.Items.Add(item);
                    }
                    mDoneCount++;
                }
            }
                
            // For every child organization, process those children
            foreach (Organization childOrg in org.ChildOrgs)
            {
                // Child orgs are processed after this org's documents and content items, so
                // parents always come before children in the report.
                if (NarrowImpactResults == false ||
                    RemovedOrgs.Contains(childOrg.Name) == false)
                {
                    ProcessOrganization(childOrg);
                }
            }
        }

        protected List<ContentItem> GetAllContentItems(Repository targetRepository)
        {
            List<ContentItem> retContentItems = new List<ContentItem>();

            foreach(Organization org in targetRepository.AllOrganizations)
            {
                if (NarrowImpactResults == false ||
                    RemovedOrgs.Contains(org.Name) == false)
                {
                    List<ContentItem> ciTmpList = new List<ContentItem>();
                    ciTmpList.AddRange(org.ContentItems);
                    foreach (ContentItem ci in ciTmpList)
                    {
                        //this flag turns on the ExternalRefs property so that we can 
                        //compare content items using it.
                        ci.getExtRefs = true;
                        List<string> references = ci.GetChildItems();
                        if (references.Count() > 0)
                        {
                            ci.childItems = references;
                            // This overwrites the item's organization with the org that holds it,
                            // for use in AffectedItem.
                            ci.Organization = org.Name;
                            retContentItems.Add(ci);
                        }
                    }
                }
            }

            return retContentItems;

        }

        protected List<DynamicRequirementsDocument> GetContentReferenceList(Repository targetRepository)
        {
            List<DynamicRequirementsDocument> retDocs = new List<DynamicRequirementsDocument>();
            
            foreach (Organization org in targetRepository.AllOrganizations)
            {
                if (NarrowImpactResults == false ||
                   RemovedOrgs.Contains(org.Name) == false)
                {
                    IList<String> docList = org.DocumentIds;

                    foreach (string docId in docList)
                    {
                        RequirementsDocument doc = org.GetRequirementsByDocumentId(docId);
                        if (doc is DynamicRequirementsDocument)
                        {
                            List<System.Xml.XmlElement> contRefs = new List<XmlElement>();
                            DynamicRequirementsDocument ddoc = doc as DynamicRequirementsDocument;

                            contRefs = ddoc.Outline.GetContentReferences();

                            if (contRefs.Count() > 0)
                            {
                                // An empty organization is filled with the holding org, so
                                // affected-document entries carry an org name.
                                if (ddoc.Organization.Length == 0)
                                    ddoc.Organization = org.Name;

                                retDocs.Add(ddoc);
                            }
                        }

                    }
                }
            }

            return retDocs;
        }


        /// <summary>
        /// Builds a three-way model: base to incoming and base to existing diffs are merged into
        /// one list, each diff's Action set to Automatic, None or left for the user.
        /// </summary>
        public static CompareModel BuildCompareModel(RequirementsDocument commonBase,
            RequirementsDocument input, RequirementsDocument existing, bool forceTALLENEXChanges)
        {
            IList<DiffItem> incomingDiffs = commonBase.CompareTo(input);
            IList<DiffItem> existingDiffs = commonBase.CompareTo(existing);

            CompareModel model = new CompareModel(commonBase, input, existing);

            // Package hack to fix replacing a package with a package row/rule
            bool headpack = 
                incomingDiffs.Count(i => i.Area == DiffType.Packages) > 0;
            bool curpack = 
                existingDiffs.Count(i => i.Area == DiffType.Packages) > 0;

            // The package adjustment runs only when exactly one side changed Packages. If both or
            // neither did, the diff lists are left untouched.
            if ((headpack ^ curpack))
            {
                // Incoming replaced the package. Any selection-rule, suggestion-rule or
                // package-row diffs on the existing side are folded into one Packages diff, so the
                // cross-link loop below can pair it with the incoming Packages diff.
                if (headpack)
                {
                    // Check to see if there are any reasons to keep generic package
                    // If not, get rid of them and replace with package element
                    if (existingDiffs.Count(i => {
                            return (i.Area == DiffType.SelectionRule ||
                                    i.Area == DiffType.SuggestionRule ||
                                    i.Area == DiffType.PackageRow);
                        }) > 0)
                    {
                        var rows = existingDiffs.Where(i => { 
                            return (i.Area == DiffType.SelectionRule || 
                                    i.Area == DiffType.SuggestionRule ||
                                    i.Area == DiffType.PackageRow); 
                            }).ToArray();

                        foreach (DiffItem i in rows)
                        {
                            existingDiffs.Remove(i);
                        }

                        existingDiffs.Add(new DiffItem(DiffType.Packages));
                    }
                }
                // This mirrors the block above with the sides swapped: incoming rule and row diffs
                // collapse into a single Packages diff.
                if (curpack)
                {
                    if (incomingDiffs.Count(i => {
                        return (i.Area == DiffType.SelectionRule ||
                                i.Area == DiffType.SuggestionRule ||
                                i.Area == DiffType.PackageRow);
                        }) > 0)
                    {
                        var rows = incomingDiffs.Where(i => { 
                            return (i.Area == DiffType.SelectionRule || 
                                    i.Area == DiffType.SuggestionRule ||
                                    i.Area == DiffType.PackageRow); 
                            }).ToArray();

                        foreach (DiffItem i in rows)
                        {
                            incomingDiffs.Remove(i);
                        }

                        incomingDiffs.Add(new DiffItem(DiffType.Packages));
                    }
                }
            }

            // Cross-links
            foreach (DiffItem id in incomingDiffs)
            {
                bool incomingExists = false;
                bool deleted = false;

                // A diff that both sides made starts as None, which needs a user decision. It
                // becomes Automatic only when the existing side did not mark it as an override.
                foreach (DiffItem cd in existingDiffs)
                {
                    if (id.Equals(cd))
                    {
                        // This means their article has changed in the new org, but 
                        // the new org hasn't chosen to change, so default to that org
                        id.Action = DiffAction.None;

                        if (cd.Override == false)
                        {
                            id.Action = DiffAction.Automatic;
                        }

                        incomingExists = true;
                        // If the matching existing diff is a deletion, the incoming diff is
                        // dropped from the model below instead of being added.
                        if (cd.Deleted == false)
                        {
                            break;
                        }
                        else
                        {
                            deleted = true;
                            break;
                        }
                    }
                }

                if (incomingExists == false)
                {
                    // This means the new org did not have anything to say, so just
                    // apply the changes silently as if the user clicked 'Use Incoming'
                    id.Action = DiffAction.Automatic;
                }

                if (deleted == false)
                {
                    model.Differences.Add(id);
                }
            }

            // These are diffs made only on the existing side. A match found in incomingDiffs
            // resets its Action to None.
            foreach (DiffItem cd in existingDiffs)
            {
                bool itemExists = false;

                foreach (DiffItem id in incomingDiffs)
                {
                    if (cd.Equals(id))
                    {
                        // This means their article has changed, but the new org 
                        // hasn't chosen to change, so default to that org
                        cd.Action = DiffAction.None;

                        itemExists = true;
                        break;
                    }
                }

                // An existing-only diff joins the model as Automatic only if it is not a Notes,
                // Transaction or DocProps change, not already present, and not an override,
                // deletion or addition.
                if ((cd.Area != DiffType.Notes) && (cd.Area != DiffType.Transaction) 
                    && (cd.Area != DiffType.DocProps) && !model.Differences.Contains(cd)
                    && (itemExists == false) && cd.Override == false
                    && cd.Deleted == false 
                    && cd.Added == false)
                {
                    // This means that the new org didn't have a difference from the 
                    // root, so just apply the changes from the root silently as if 
                    // the user clicked 'Use Existing'
                    cd.Action = DiffAction.Automatic;
                    model.Differences.Add(cd);
                }
            }

            // Set existing (our org) to auto for base changes
            if (forceTALLENEXChanges)
            {
                // For the base content org, or a document with an empty organization, every
                // difference is forced to Automatic. Nothing is left for the user there.
                if(existing.Organization == kBaseContentOrg || existing.Organization == "")
                {
                    foreach (DiffItem di in model.Differences)
                    {
                        di.Action = DiffAction.Automatic;
                    }
                }
            }

            return model;
        }

        protected CompareModel BuildCompareModel(ContentItem commonBase, ContentItem input,
            ContentItem existing, bool forceBaseChanges)
        {
            // Content items have no package adjustment and no existing-only pass. Only incoming
            // diffs reach the model.
            IList<DiffItem> incomingDiffs = commonBase.CompareTo(input);
            IList<DiffItem> existingDiffs = commonBase.CompareTo(existing);

            List<DiffItem> newDiffs = new List<DiffItem>();

            foreach (DiffItem id in incomingDiffs)
            {
                bool itemExists = false;

                foreach (DiffItem cd in existingDiffs)
                {
                    if (id.Equals(cd))
                    {
                        // This means their article has changed in the new org, but 
                        // the new org hasn't chosen to change, so default to that org
                        id.Action = DiffAction.None;
                        itemExists = true;
                        break;
                    }
                }

                if (itemExists == false)
                {
                    // This means the new org did not have anything to say, so just
                    // apply the changes silently as if the user clicked 'Use Incoming'
                    id.Action = DiffAction.Automatic;
                }

                newDiffs.Add(id);
            }

            if (newDiffs.Count > 0)
            {
                // When there are differences, the model works on cached copies of all three items
                // rather than on the items passed in.
                CompareModel model = new CompareModel(new Requirements.Repository.Base.ContentItemCached(commonBase), 
                    new Requirements.Repository.Base.ContentItemCached(input), 
                    new Requirements.Repository.Base.ContentItemCached(existing));

                foreach (DiffItem diff in newDiffs)
                {
                    model.Differences.Add(diff);
                }

                return model;
            }
            else
            {
                // With no differences, the model holds the original objects and its Differences
                // list stays empty.
                return new CompareModel(commonBase, input, existing);
            }
        }

        protected void BuildIncomingOrgStructure(Repository incoming, Repository existing)
        {
            foreach (Organization rootOrg in incoming.RootOrganizations)
            {
                // Orgs are matched by name across the whole repository, so names are expected to
                // be unique.
                Organization targetOrg = existing.GetOrganization(rootOrg.Name);
                if (targetOrg == null)
                {
                    targetOrg = existing.NewOrganization(rootOrg.Name, null);
                }

                BuildChildOrgsInTarget(targetOrg, rootOrg.ChildOrgs);
            }
        }

        protected void BuildChildOrgsInTarget(Organization parent, IList<Organization> children)
        {
            foreach (Organization childOrg in children)
            {
                // A lookup is repository-wide, not limited to the parent's children. An existing
                // org of the same name is reused wherever it sits.
                Organization targetOrg = parent.Repository.GetOrganization(childOrg.Name);
                if (targetOrg == null)
                {
                    targetOrg = parent.Repository.NewOrganization(childOrg.Name, parent);
                }

                BuildChildOrgsInTarget(targetOrg, childOrg.ChildOrgs);
            }
        }

        protected void VerifyStructure(Repository incoming, Repository target)
        {
            Organization[] incomingOrgs = incoming.AllOrganizations;
            Organization[] targetOrgs = target.AllOrganizations;

            // Start by building the incoming org structure in the target if it doesn't exist
            foreach (Organization incomingOrg in incomingOrgs)
            {
                // The same name at a different level is rejected. A name found only on one side
                // passes and is created below.
                foreach (Organization targetOrg in targetOrgs)
                {
                    if (targetOrg.Name == incomingOrg.Name)
                    {
                        // Names are same, but is structure same?
                        if (!incomingOrg.IsSameOrg(targetOrg))
                        {
                            throw new Exception("Repositories are not compatible. The " +
                                "organization named '" + incomingOrg.Name + "' exists at a " +
                                "different level in each repository.");
                        }
                        break;
                    }
                }
            }

            // Missing orgs are always built in ExistingRepository, not in the target argument.
            BuildIncomingOrgStructure(incoming, ExistingRepository);
        }

        public Repository IncomingRepository { get; set; }

        public Repository ExistingRepository { get; set; }

        private void OnProgressChanged(String msg)
        {
            // Progress is reported only while running inside the background worker.
            if (mWorker == null)
            {
                return;
            }

            // Percent done, truncated toward zero: 3 of 40 objects gives 7.5, stored as 7. Only
            // even percentages are reported, so 7 is skipped and 8 would be sent.
            int progress = (int)(((double)mDoneCount / (double)mObjectCount) * 100.0);
            if ((progress % 2) == 0)
            {
                mWorker.ReportProgress(progress, msg);
            }
        }
    }
}
