/*
 * Command-line tool that takes six arguments, checks that both repository paths exist and creates
 * the output directory if needed, then makes two passes over the incoming repository. The first
 * pass uses Compare to write one XML release note per changed or new document, in a subdirectory
 * for each organization. The second gathers the public notes of every incoming document and passes
 * them to RevisionHistoryBuilder together with the LOB, release number and publish date. Any
 * exception prints its type, message and stack trace to standard error and sets exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;

using Requirements;
using Requirements.Repository;
using Requirements.Repository.FileSystem;
using Excel = Microsoft.Office.Interop.Excel;

namespace RevisionHistory {
    class Program {

        private const string USAGE = "Usage: RevisionHistory <LOB> <Release Number> <Publish Date> <Existing Repository Path> <Incoming Repository Path> <Output Path>";

        /// <summary>
        /// Set once in Main from the arguments and then read by both passes, so they must be
        /// assigned before either pass runs.
        /// </summary>
        private static string mLob;
        private static string mReleaseNumber;
        private static string mPublishDate;
        private static string mExistingRepoPath;
        private static string mIncomingRepoPath;
        private static string mOutputPath;
        /// <summary>
        /// Opened once in Main and read by both passes.
        /// </summary>
        private static FileSystemRepository mIncomingRepo;     
        

        static void Main(string[] args) {
            try {

                // PrintInstructions ends the process, so the argument indexing below is never
                // reached with the wrong number of arguments.
                if (args.Length != 6) {
                    PrintInstructions();
                }
        
                mLob = args[0];
                mReleaseNumber = args[1];
                mPublishDate = args[2];
                mExistingRepoPath = args[3];
                mIncomingRepoPath = args[4];
                mOutputPath = args[5];

                // The two repository paths must already exist; only the output directory is
                // created when it is missing.
                if (!Directory.Exists(mExistingRepoPath)) {
                    throw new ArgumentException("The existing repository path " + mExistingRepoPath + " does not exist.\r\n" + USAGE);
                }

                if (!Directory.Exists(mIncomingRepoPath)) {
                    throw new ArgumentException("The incoming repository path " + mIncomingRepoPath + " does not exist.\r\n" + USAGE);
                }

                if (!Directory.Exists(mOutputPath)) {
                    Directory.CreateDirectory(mOutputPath);
                }

                mIncomingRepo = new FileSystemRepository(mIncomingRepoPath);

                // The XML pass runs first; if it throws, no revision history is built.
                GenerateReleaseNoteXml();
                BuildRevisionHistory();
            }
            catch (Exception e) {
                Console.Error.WriteLine("ERROR:");
                Console.Error.WriteLine("  Type:    " + e.GetType().ToString());
                Console.Error.WriteLine("  Message: " + e.Message);
                Console.Error.WriteLine("  Trace:");
                Console.Error.WriteLine(e.StackTrace);
                // Setting ExitCode instead of calling Exit lets Main return normally with a
                // failure status.
                Environment.ExitCode = 1;
            }
        }

        private static void GenerateReleaseNoteXml()
        {
            string release_note_path;
            string output_dir;

            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            XmlSerializer ser = new XmlSerializer(typeof(ReleaseNoteTemplate));

            // One Compare instance is reused for every organization; its per-document fields are
            // overwritten on each call.
            Compare c = new Compare();
            c.ExistingRepository = new FileSystemRepository(mExistingRepoPath);

            foreach (Organization org in mIncomingRepo.AllOrganizations)
            {
                // Each organization gets its own subdirectory named after the organization.
                output_dir = Path.Combine(mOutputPath, org.Name);
                if (!Directory.Exists(output_dir))
                {
                    Directory.CreateDirectory(output_dir);
                }

                List<ReleaseNoteTemplate> releaseNotes = new List<ReleaseNoteTemplate>();
                // The empty list created on the line above is immediately replaced by the returned
                // one.
                releaseNotes = c.CompareRepositories(org);

                foreach (ReleaseNoteTemplate r in releaseNotes)
                {
                    // Files are named "EKB_" plus the document id; a file with the same name is
                    // overwritten, and documents without changes produce no file.
                    release_note_path = output_dir + Path.DirectorySeparatorChar + "EKB_" + r.docId + ".xml";

                    using (XmlWriter writer = XmlWriter.Create(release_note_path))
                    {
                        ser.Serialize(writer, r, ns);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the XML pass, this includes every document of every organization in one combined
        /// list, even documents with no public notes, which get an empty DocNotes list.
        /// </summary>
        private static void BuildRevisionHistory()
        {
            List<ReleaseNoteTemplate> releaseNoteList = new List<ReleaseNoteTemplate>();
            foreach (Organization org in mIncomingRepo.AllOrganizations)
            {
                List<string> docIds = org.DocumentIds.ToList();

                foreach (string docId in docIds)
                {
                    // A failing lookup is not caught here and ends the run through Main's handler.
                    RequirementsDocument req = org.GetRequirementsByDocumentId(docId);

                    ReleaseNoteTemplate releaseNote = new ReleaseNoteTemplate();
                    releaseNote.DocNotes = new List<DocNote>();

                    releaseNote.docId = req.Id;
                    releaseNote.name = req.DisplayName;

                    foreach (Note note in req.Notes)
                    {
                        // Only notes whose NoteType is exactly "Public" are kept; the match is
                        // case-sensitive.
                        if (note.NoteType == "Public")
                        {
                            DocNote theNote = new DocNote();
                            theNote.revisionDate = note.RevisionDate;
                            theNote.staticFormId = note.StaticFormId;
                            theNote.jurisdictionType = note.JurisdictionType;
                            theNote.jurisdiction = note.Jurisdiction;
                            theNote.serviceRequest = note.ServiceRequest;
                            theNote.reqFileType = note.ReqFileType;
                            theNote.typeOfChange = note.TypeOfChange;
                            theNote.description = note.Description;
                            theNote.mandatoryChange = note.MandatoryChange;
                            theNote.effectiveDate = note.EffectiveDate;
                            theNote.mandatoryChangeDescription = note.MandatoryChangeDescription;
                            theNote.nonMandatoryChangeDescription = note.NonMandatoryChangeDescription;
                            theNote.reasonForChange = note.ReasonForChange;

                            releaseNote.DocNotes.Add(theNote);
                        }
                    }

                    releaseNoteList.Add(releaseNote);
                }
            }

            // The builder gets the command-line values and the same output root used for the XML
            // files.
            RevisionHistoryBuilder b = new RevisionHistoryBuilder();
            b.LOB = mLob;
            b.ReleaseNumber = mReleaseNumber;
            b.PublishDate = mPublishDate;
            b.OutputPath = mOutputPath;

            b.BuildReport(releaseNoteList);
        }


        
        /// <summary>
        /// Ends the process at once with exit code 1, without going through Main's exception
        /// handler.
        /// </summary>
        private static void PrintInstructions() {
            System.Console.WriteLine(USAGE);
            Environment.Exit(1);    // return code for invalid inputs
        }
    }

}
