/*
 * Compares each requirements document of an incoming organization with the same-named organization
 * in an existing repository and turns what differs into release-note templates.
 * CompareRepositories walks the incoming document ids, loads the incoming and existing document
 * into the shared fields mIncoming and mExisting, then calls CompareNotes and CompareRules, which
 * read those fields and fill the lists passed to them. The helpers therefore only work after
 * CompareRepositories has set those fields for the current document, and two calls on one instance
 * at the same time would overwrite each other's documents. A document with no existing counterpart
 * counts as new, and only its notes are reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Requirements.Repository;
using Requirements;

namespace RevisionHistory
{
    public class Compare
    {
        /// <summary>
        /// Must be set before CompareRepositories is called, since the existing organization is
        /// looked up here by the incoming organization's name.
        /// </summary>
        public Requirements.Repository.Repository ExistingRepository;
        /// <summary>
        /// The document being compared in the current loop pass; reset to null for each document
        /// id.
        /// </summary>
        private RequirementsDocument mIncoming;
        private RequirementsDocument mExisting;

        // From the incoming Repository, compare each Document, Note and Rule with what was in the existing repository
        public List<ReleaseNoteTemplate> CompareRepositories(Organization incomingOrg)
        {

            List<ReleaseNoteTemplate> ReleaseNoteList = new List<ReleaseNoteTemplate>();

            // The ids are copied into a list before the loop starts.
            List<string> docIds = incomingOrg.DocumentIds.ToList();
            Organization existing = ExistingRepository.GetOrganization(incomingOrg.Name);

            foreach (string docId in docIds)
            {
                // Resetting both fields keeps a failed lookup from reusing the previous document's
                // data.
                mIncoming = null;
                mExisting = null;
                try
                {
                    // If the incoming document cannot be found, the exception is swallowed,
                    // mIncoming stays null and the document is skipped without any output.
                    mIncoming = incomingOrg.GetRequirementsByDocumentId(docId);
                }
                catch (Requirements.Repository.NameDoesNotExistException)
                {
                }
                
                if (mIncoming != null)
                {
                    List<DocNote> notes = new List<DocNote>();
                    List<RuleDiff> ruleDiffs = new List<RuleDiff>();
                    try
                    {
                        // A missing existing document, or a missing existing organization,
                        // throws NameDoesNotExistException, which routes to the new-document
                        // branch below. Anything else thrown here escapes the loop and ends the
                        // whole comparison.
                        if (existing == null) throw new Requirements.Repository.NameDoesNotExistException(incomingOrg.Name, "Organizations");
                        mExisting = existing.GetRequirementsByDocumentId(docId);

                        // Passing false makes CompareNotes use the existing note count as its
                        // starting point, so only the notes added since then are reported.
                        CompareNotes(notes, false);
                        CompareRules(ruleDiffs);

                        // Documents with no new notes and no rule changes produce no template;
                        // when only one of the lists has entries, the other property is not
                        // assigned here.
                        if (notes.Count > 0 || ruleDiffs.Count > 0) {
                            // ADD TO RELEASE NOTE LIST
                            ReleaseNoteTemplate releaseNote = new ReleaseNoteTemplate();
                            releaseNote.docId = mIncoming.Id;
                            releaseNote.name = mIncoming.DisplayName;
                            if (notes.Count > 0 ) {
                                releaseNote.DocNotes = notes;
                            }
                            if ( ruleDiffs.Count > 0 ) {
                                releaseNote.RuleDiffs = ruleDiffs;
                            }
                            ReleaseNoteList.Add(releaseNote);
                        }

                    }
                    catch (Requirements.Repository.NameDoesNotExistException)
                    {

                        // In the new-document branch every incoming note is reported and rules are
                        // ignored; the template is added only if the document has at least one
                        // note, so a new document without notes produces nothing.
                        CompareNotes(notes, true);
                        // ADD TO RELEASE NOTE LIST
                        ReleaseNoteTemplate releaseNote = new ReleaseNoteTemplate();
                        releaseNote.docId = mIncoming.Id;
                        releaseNote.name = mIncoming.DisplayName;
                        if (notes.Count > 0) {
                            releaseNote.DocNotes = notes;
                            ReleaseNoteList.Add(releaseNote);
                        }

                        // Don't show the rule diffs... it won't get used in a new doc
                        continue;
                    }
                }
            }

            return ReleaseNoteList;
        }

        /// <summary>
        /// Treats notes as an append-only list: the existing count is the first index to copy. For
        /// example, with 3 existing and 5 incoming notes, indexes 3 and 4 are copied; with 5
        /// existing and 3 incoming, nothing is. Changes to earlier notes are not detected. With
        /// newDoc true the count stays 0, so every incoming note is copied.
        /// </summary>
        private void CompareNotes(List<DocNote> notes, bool newDoc)
        {
            int count = 0;
            // mExisting is only read when newDoc is false; in the new-document path it is still
            // null because the lookup that would have set it threw.
            if (!newDoc) count = mExisting.Notes.Count;

            if (count < mIncoming.Notes.Count)
            {
                for (int i = count; i < mIncoming.Notes.Count; i++)
                {

                    DocNote note = new DocNote();
                    note.revisionDate = mIncoming.Notes[i].RevisionDate;
                    note.staticFormId = mIncoming.Notes[i].StaticFormId;
                    note.jurisdictionType = mIncoming.Notes[i].JurisdictionType;
                    note.jurisdiction = mIncoming.Notes[i].Jurisdiction;
                    note.serviceRequest = mIncoming.Notes[i].ServiceRequest;
                    note.reqFileType = mIncoming.Notes[i].ReqFileType;
                    note.typeOfChange = mIncoming.Notes[i].TypeOfChange;
                    note.description = mIncoming.Notes[i].Description;
                    note.mandatoryChange = mIncoming.Notes[i].MandatoryChange;
                    note.effectiveDate = mIncoming.Notes[i].EffectiveDate;
                    note.mandatoryChangeDescription = mIncoming.Notes[i].MandatoryChangeDescription;
                    note.nonMandatoryChangeDescription = mIncoming.Notes[i].NonMandatoryChangeDescription;
                    note.reasonForChange = mIncoming.Notes[i].ReasonForChange;
                    notes.Add(note);
                }
            }
        }

        /// <summary>
        /// Produces "Changed", then "New", then "Deleted" entries, in that order. Rules are matched
        /// by UniqueName for a StaticRequirementsDocument and by Name otherwise, and rules marked
        /// IsReferenced are left out on both sides before matching.
        /// </summary>
        private void CompareRules(List<RuleDiff> ruleDiffs)
        {
            // Description and PTR are only examined when DataGridRule.Equals reports a difference,
            // so a rule that differs only in other properties, or only in whitespace or line
            // endings, produces no entry.
            var compareRules = new Func<DataGridRule, DataGridRule, bool>((l, r) => l.Equals(r));
            Func<DataGridRule, string> id;
            if (mIncoming is StaticRequirementsDocument)
            {
                id = new Func<DataGridRule, string>(r => r.UniqueName);
            }
            else
            {
                id = new Func<DataGridRule, string>(r => r.Name);
            }

            IList<DataGridRule> existingRules = new List<DataGridRule>();
            foreach (DataGridRule er in mExisting.Rules)
            {
                if (er.IsReferenced == false)
                {
                    existingRules.Add(er);
                }
            }

            IList<DataGridRule> incomingRules = new List<DataGridRule>();
            foreach (DataGridRule ir in mIncoming.Rules)
            {
                if (ir.IsReferenced == false)
                {
                    incomingRules.Add(ir);
                }
            }

            // Lookups allow duplicate keys; a changed rule is always compared with the first
            // incoming rule under its key, and each existing duplicate is compared with that same
            // rule.
            var existingNames = existingRules.ToLookup(id);
            var incomingNames = incomingRules.ToLookup(id);

            // Iterate through all rules in the existing repository, find out what changed
            foreach(DataGridRule existRule in existingRules.Where(i => incomingNames.Contains(id(i))))
            {
                string name = id(existRule);
                if ( !compareRules(existRule, incomingNames[name].First()) ) {
                    DataGridRule incomingRule = incomingNames[name].First();
                    RuleDiff ruleDiff = new RuleDiff();
                    if (mIncoming is StaticRequirementsDocument)
                    {
                        ruleDiff.ruleName = existRule.UniqueName;
                    }
                    else
                    {
                        ruleDiff.ruleName = existRule.Name;
                    }
                    
                    // The type is set before the check runs; a rule whose description and PTR turn
                    // out equal is dropped further down.
                    ruleDiff.diffType = "Changed";
                    if (existRule.Description != null && incomingRule.Description != null)
                    {
                        // edge case checking:
                        //   1. new lines represented as "\n" vs "\r\n" are the same thing (and shouldn't be marked as a diff)
                        //   2. whitespace around the incoming and existing BLs should not be considered a diff

                        if (!string.Equals(existRule.Description.Replace("\r\n", "\n").Trim(),
                                           incomingRule.Description.Replace("\r\n", "\n").Trim()))
                        {
                            // The reported before and after values are trimmed but keep their
                            // original line endings; for example "a\r\nb " and "a\nb" compare
                            // equal and are not reported.
                            ruleDiff.businessLogicChanged = true;
                            ruleDiff.businessLogicBefore = existRule.Description.Trim();
                            ruleDiff.businessLogicAfter = incomingRule.Description.Trim();
                        }
                    }
                    else if (!string.Equals(existRule.Description, incomingRule.Description))
                    {
                        ruleDiff.businessLogicChanged = true;
                        ruleDiff.businessLogicBefore = existRule.Description == null ? null : existRule.Description.Trim();
                        ruleDiff.businessLogicAfter = incomingRule.Description == null ? null : incomingRule.Description.Trim();
                    }
                    else
                    {
                        // Only both descriptions being null gets here. When both are non-null and
                        // equal after normalization, neither businessLogicChanged nor
                        // businessLogic is assigned.
                        ruleDiff.businessLogicChanged = false;
                        ruleDiff.businessLogic = incomingRule.Description == null ? null : incomingRule.Description.Trim();
                    }

                    // A null PTR is compared and reported as null.
                    if (!string.Equals(existRule.PTR == null ? null : existRule.PTR.Replace("\r\n", "\n").Trim(),
                                       incomingRule.PTR == null ? null : incomingRule.PTR.Replace("\r\n", "\n").Trim()))
                    {
                        // PTR uses the same line-ending and whitespace normalization as the
                        // description, including when only one side is null.
                        ruleDiff.ptrChanged = true;
                        ruleDiff.ptrBefore = existRule.PTR == null ? null : existRule.PTR.Trim();
                        ruleDiff.ptrAfter = incomingRule.PTR == null ? null : incomingRule.PTR.Trim();
                    }
                    else
                    {
                        ruleDiff.ptrChanged = false;
                    }
                    
                    // only add it to the list if it actually changed
                    if (ruleDiff.businessLogicChanged || ruleDiff.ptrChanged)
                    {
                        ruleDiffs.Add(ruleDiff);
                    }
                }
            }

            // NEW RULES
            IEnumerable<DataGridRule> new_rules = incomingRules.Where(i => !existingNames.Contains(id(i)));
            // New rules have a key present only in the incoming document; every duplicate under
            // such a key gets its own "New" entry.
            foreach (DataGridRule r in new_rules)
            {
                RuleDiff ruleDiff = new RuleDiff();
                if (mIncoming is StaticRequirementsDocument)
                {
                    ruleDiff.ruleName = r.UniqueName;
                }
                else
                {
                    ruleDiff.ruleName = r.Name;
                }
                // A new rule always gets an entry, even when its description and PTR are both
                // null.
                ruleDiff.diffType = "New";
                // Description and PTR are trimmed when present; a null one stays null.
                ruleDiff.businessLogic = r.Description == null ? null : r.Description.Trim();
                ruleDiff.ptr = r.PTR == null ? null : r.PTR.Trim();
                ruleDiffs.Add(ruleDiff);
            }

            // DELETED RULES
            IEnumerable<DataGridRule> del_rules = existingRules.Where(i => !incomingNames.Contains(id(i)));
            // Deleted rules have a key present only in the existing document; each one records
            // only its name and type.
            foreach (DataGridRule r in del_rules)
            {
                RuleDiff ruleDiff = new RuleDiff();
                if (mIncoming is StaticRequirementsDocument)
                {
                    ruleDiff.ruleName = r.UniqueName;
                }
                else
                {
                    ruleDiff.ruleName = r.Name;
                }
                ruleDiff.diffType = "Deleted";
                ruleDiffs.Add(ruleDiff);
            }
        }
        
    }
}
