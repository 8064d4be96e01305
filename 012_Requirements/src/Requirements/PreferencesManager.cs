/*
 * Loads and saves one Preferences object as XML in a fixed subfolder of the user's roaming
 * application-data folder. GetPreferences makes sure that folder exists. It then either reads the
 * existing file or builds default settings, writes them to disk and returns them. SavePreferences
 * overwrites the same file, but only when it already exists, so GetPreferences must have run at
 * least once for a save to take effect. Both write paths use the same UTF-8, indented output with
 * no namespace declarations.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Requirements
{
    public class PreferencesManager
    {
        #region Get/Set Preferences.

        /// <summary>
        /// Returns the Preferences from the file saved on disk.
        /// </summary>
        /// <returns>Preferences.</returns>
        public static Preferences GetPreferences()
        {
            // The folder is created up front so that the default-writing branch below can create a
            // new file in it; opening a FileStream in a missing directory would throw.
            if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\TALLENEX\Bririzo Administrative Tools"))
            {
                Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\TALLENEX\Bririzo Administrative Tools");
            }

            string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\TALLENEX\Bririzo Administrative Tools\Preferences.xml";
            if (File.Exists(filePath))
            {
                Preferences preferences = new Preferences();
                using (FileStream fileToRead = new FileStream(filePath, FileMode.Open))
                {
                    XmlSerializer deSerializer = new XmlSerializer(typeof(Preferences));
                    System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
                    // A DTD in the file makes the reader throw rather than be processed, and the
                    // null resolver stops any external entity from being fetched. A malformed file
                    // surfaces as an exception from Deserialize, not as a fallback to defaults.
                    readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(fileToRead, readerSettings))
                    {
                        preferences = (Preferences)deSerializer.Deserialize(xmlReader);
                    }
                    return preferences;
                }
            }
            else
            {
                // This branch runs only when no file exists yet. Every access flag is enabled as
                // the text "True", and the merge color is stored as a hex string.
                Preferences preferenceSettings = new Preferences();
                MergeSettings mergeSettings = new MergeSettings();
                mergeSettings.DifferencesAreaColor = "#FFFF0000";

                AccessSettings accesssSettings = new AccessSettings();
                accesssSettings.PrecedenceSetup = "True";
                accesssSettings.ImpactAnalysis = "True";
                accesssSettings.DDM = "True";
                accesssSettings.ContentBuild = "True";
                accesssSettings.Loading = "True";
                accesssSettings.Phase = "True";
                accesssSettings.LOB = "True";

                preferenceSettings.MergeView = mergeSettings;

                preferenceSettings.Accessibility = accesssSettings;

                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = System.Text.Encoding.UTF8;
                settings.Indent = true;

                System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                // Mapping an empty prefix to an empty namespace stops the serializer from adding
                // its default xsi and xsd declarations to the root element.
                namespaces.Add(string.Empty, string.Empty);

                // The defaults are written before returning, so a later SavePreferences call finds
                // the file present.
                using (FileStream fileToWrite = new FileStream(filePath, FileMode.Create))
                {
                    using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(fileToWrite, settings))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                        serializer.Serialize(xmlWriter, preferenceSettings, namespaces);
                    }
                }

                // The caller gets the same in-memory values that were just written, so a later
                // GetPreferences reads back matching settings.
                return preferenceSettings;
            }
        }

        /// <summary>
        /// Saves the Preferences to the file.
        /// </summary>
        /// <param name="preferences">Preferences.</param>
        public static void SavePreferences(Preferences preferences)
        {
            string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\TALLENEX\Bririzo Administrative Tools\Preferences.xml";
            // When the file is missing, nothing is written and no error is raised; this method
            // does not create the folder either.
            if (File.Exists(filePath))
            {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = System.Text.Encoding.UTF8;
                settings.Indent = true;

                System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);

                // FileMode.Create truncates the old file, so the whole object is rewritten rather
                // than merged with the previous contents.
                using (FileStream fileToWrite = new FileStream(filePath, FileMode.Create))
                {
                    using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(fileToWrite, settings))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                        serializer.Serialize(xmlWriter, preferences, namespaces);
                    }
                }
            }
        }

        #endregion
    }
}
