// Stand-in for StringTemplate 3's Antlr.StringTemplate.Language.AngleBracketTemplateLexer (not served
// by any registry): only its type is used, to ask a StringTemplateGroup for <...> delimiters.
namespace Antlr.StringTemplate.Language
{
    public class AngleBracketTemplateLexer
    {
    }
}
