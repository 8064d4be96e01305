using System.Xml;

namespace Requirements.Repository.Merge.Reporting
{
    /// <summary>A note kept with a report item: &lt;Note Name Text/&gt; in the merge file.</summary>
    public class NoteItem
    {
        public string noteName { get; set; }
        public string noteText { get; set; }

        public static NoteItem ImportNoteFromXml(XmlElement element)
        {
            return new NoteItem { noteName = element.GetAttribute("Name"), noteText = element.GetAttribute("Text") };
        }
    }
}
