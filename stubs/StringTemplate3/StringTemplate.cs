// Stand-in for StringTemplate 3's Antlr.StringTemplate.StringTemplate (not served by any registry):
// one template instance with its attributes set, rendered by StringTemplate 4 on ToString.
using System;

namespace Antlr.StringTemplate
{
    public class StringTemplate
    {
        private readonly Antlr4.StringTemplate.Template template;

        internal StringTemplate(Antlr4.StringTemplate.Template template)
        {
            this.template = template;
        }

        /// <summary>
        /// Sets an attribute. Names that StringTemplate 4 keeps as words of its own (if, else, ...)
        /// can't be read in a template, so they are set with a trailing underscore (else_).
        /// </summary>
        internal void SetAttribute(string name, object value)
        {
            template.Add(Array.IndexOf(ReservedWords, name) >= 0 ? name + "_" : name, value);
        }

        private static readonly string[] ReservedWords = { "if", "else", "elseif", "endif", "super", "true", "false" };

        /// <summary>The rendered text. Attribute values that are templates render through their own ToString.</summary>
        public override string ToString()
        {
            return template.Render();
        }
    }
}
