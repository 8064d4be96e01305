// Stand-in for StringTemplate 3's Antlr.StringTemplate.StringTemplateGroup (not served by any registry):
// a named group read from the group file "<name>.stg" beside the program, parsed by StringTemplate 4.
using System;
using System.Collections;
using System.IO;
using Antlr.StringTemplate.Language;
using Antlr4.StringTemplate;

namespace Antlr.StringTemplate
{
    public class StringTemplateGroup
    {
        private readonly string name;
        private readonly TemplateGroup group;

        /// <summary>
        /// The group named name; its templates come from name.stg in the program's folder when that
        /// file is there (an empty group otherwise). AngleBracketTemplateLexer selects &lt;...&gt;
        /// delimiters, any other lexer $...$.
        /// </summary>
        public StringTemplateGroup(string name, Type lexer)
        {
            this.name = name;
            char start = lexer == typeof(AngleBracketTemplateLexer) ? '<' : '$';
            char stop = lexer == typeof(AngleBracketTemplateLexer) ? '>' : '$';
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".stg");
            group = File.Exists(fileName) ? new TemplateGroupFile(fileName, start, stop) : new TemplateGroup(start, stop);
        }

        public StringTemplate GetInstanceOf(string name)
        {
            Template template = group.GetInstanceOf(name);
            if (template == null)
            {
                throw new ArgumentException("Can't find template " + name + " in group " + this.name);
            }
            return new StringTemplate(template);
        }

        /// <summary>A new instance of the template with each entry of attributes set on it.</summary>
        public StringTemplate GetInstanceOf(string name, IDictionary attributes)
        {
            StringTemplate template = GetInstanceOf(name);
            foreach (DictionaryEntry attribute in attributes)
            {
                template.SetAttribute((string)attribute.Key, attribute.Value);
            }
            return template;
        }
    }
}
