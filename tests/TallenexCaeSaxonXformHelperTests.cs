/*
 * Tests SaxonDoc and SaxonWrapper against files under data/019 in the build output, mainly
 * items.xml, whose root "list" holds two urn:items items, "a" and "b". Load gives SaxonDoc from
 * either a file or a text, and most tests run the inline ListXsl through TransformToString or
 * ExecuteTransform. Other tests check how run failures and compile failures are reported, and
 * cover XPath, saving and encoding. RunWrapper drives SaxonWrapper, which compiles main.xsl
 * relative to BaseUri, optionally with substituted imports, and writes to a serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Saxon.Api;
using Tallenex.Cae.SaxonXformHelper;
using Xunit;

namespace Tests
{
    public class TallenexCaeSaxonXformHelperTests
    {
        /// <summary>
        /// The path is resolved from the AppDomain base directory, so the data files are read from
        /// the build output.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "019");
        static readonly string Items = Path.Combine(Data, "items.xml");

        /// <summary>
        /// The h1 prints both parameters, which lets a test see whether each one reached the
        /// stylesheet, and the message reports the item count.
        /// </summary>
        const string ListXsl = @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:i='urn:items'>
  <xsl:output method='xml'/>
  <xsl:param name='title'/>
  <xsl:param name='skipped' select=""'default'""/>
  <xsl:template match='/'>
    <xsl:message>items <xsl:value-of select='count(//i:item)'/></xsl:message>
    <html><body><h1><xsl:value-of select='$title'/>/<xsl:value-of select='$skipped'/></h1><br/>
      <xsl:for-each select='//i:item'><p><xsl:value-of select='.'/></p></xsl:for-each></body></html>
  </xsl:template>
</xsl:stylesheet>";

        // A file is parsed into a new tree, a text is wrapped as a DOM: the two ways a document is loaded.
        static SaxonDoc Load(string from)
        {
            return from == "file" ? new SaxonDoc(new FileInfo(Items)) : new SaxonDoc(File.ReadAllText(Items));
        }

        [Theory]
        [InlineData("file")]
        [InlineData("string")]
        public void TransformToStringRunsTextStylesheetWithParamsAndMessages(string from)
        {
            SaxonDoc doc = Load(from);
            doc.InputParams["title"] = "Items";
            // A non-string value does not reach the stylesheet: the h1 still shows skipped's
            // default.
            doc.InputParams["skipped"] = 7;
            CaeMessageListener listener = new CaeMessageListener();

            string html = doc.TransformToString(ListXsl, null, listener);

            Assert.Equal("list", doc.rootNodeName);
            Assert.Contains("<h1>Items/default</h1>", html);
            Assert.Contains("<p>b</p>", html);
            // The test expects <br> without a closing slash, even though the stylesheet declares
            // the xml output method.
            Assert.Contains("<br>", html);
            Assert.Equal("items 2", listener.Messages.Values.Single());
            // The message key holds the message index and a file URI, for both ways of loading.
            Assert.StartsWith("Message 0:  Uri(file:", listener.Messages.Keys.Single());
        }

        [Fact]
        public void ExecuteTransformWritesToTheGivenDestination()
        {
            SaxonDoc doc = Load("string");
            XdmDestination destination = new XdmDestination();

            XmlDestination result = doc.ExecuteTransform(ListXsl, destination, null, null);

            Assert.Same(destination, result);
            Assert.Equal(2, new SaxonDoc(destination).xmlDocument.SelectNodes("//p").Count);
            // Given no destination, ExecuteTransform creates and returns a DomDestination.
            Assert.IsType<DomDestination>(doc.ExecuteTransform(ListXsl, null, null, null));
        }

        [Fact]
        public void FailingRunThrowsWithTheMessagesSoFar()
        {
            const string xsl = @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>
  <xsl:template match='/'><xsl:message>before</xsl:message><xsl:message terminate='yes'>stop</xsl:message></xsl:template>
</xsl:stylesheet>";
            SaxonWrapperException ex = Assert.Throws<SaxonWrapperException>(() => Load("string").TransformToString(xsl, null, null));

            // The exception text is "Transformation failed:", a newline, then the terminating
            // message.
            Assert.Equal("Transformation failed:" + Environment.NewLine + "Processing terminated by xsl:message: stop", ex.Message);
            // Every message is kept in order, the terminating one included.
            Assert.Equal(new[] { "before", "stop" }, ex.XslMessages.Values);
        }

        // A stylesheet that does not compile, one that is not well-formed, one that imports a missing module.
        [Theory]
        [InlineData("<xsl:template match='/'>\n<xsl:value-of/>\n</xsl:template>", 3, "select")]
        [InlineData("<xsl:template match='/'>\n<out>\n</xsl:template>", 4, "does not match the end tag")]
        [InlineData("<xsl:import href='missing-module.xsl'/>", 2, "missing-module.xsl")]
        public void CompileErrorThrowsStaticErrorWithReasonAndLine(string body, int line, string reason)
        {
            string xsl = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>\n" + body + "</xsl:stylesheet>";

            // Compile failures surface as Saxon's StaticError, not wrapped in
            // SaxonWrapperException as the run failure above is.
            StaticError error = Assert.Throws<StaticError>(() => Load("string").TransformToString(xsl, null, null));

            Assert.Contains(reason, error.Message);
            Assert.Equal(line, error.LineNumber);
        }

        static string RunWrapper(Dictionary<string, string> substitutes)
        {
            XmlDocument source = new XmlDocument();
            source.Load(Items);
            SaxonWrapper wrapper = new SaxonWrapper();
            // Stylesheet and imports are resolved against this base, so "main.xsl" is read from
            // the data directory.
            wrapper.BaseUri = new Uri(Data);
            wrapper.Stylesheet = "main.xsl";
            wrapper.SubstituteResources = substitutes;
            StringWriter writer = new StringWriter();
            Serializer serializer = new Serializer();
            serializer.SetOutputWriter(writer);
            XmlDestination destination = serializer;
            // The destination is passed by ref, and the serializer writes its output into writer.
            wrapper.ExecuteTransform(source, ref destination);
            return writer.ToString();
        }

        [Fact]
        public void WrapperRunsStylesheetFileAndSubstitutesImports()
        {
            Assert.Equal("<out><common>a</common><common>b</common></out>", RunWrapper(null));
            // A substitute may be given as a bare name, an absolute file URI or a plain path, and
            // all three produce the same output.
            Assert.Equal("<out><substitute>a</substitute><substitute>b</substitute></out>",
                RunWrapper(new Dictionary<string, string> { { "common.xsl", "substitute.xsl" } }));
            Assert.Equal("<out><substitute>a</substitute><substitute>b</substitute></out>",
                RunWrapper(new Dictionary<string, string> { { "common.xsl", new Uri(Path.Combine(Data, "substitute.xsl")).AbsoluteUri } }));
            Assert.Equal("<out><substitute>a</substitute><substitute>b</substitute></out>",
                RunWrapper(new Dictionary<string, string> { { "common.xsl", Path.Combine(Data, "substitute.xsl") } }));
        }

        [Fact]
        public void WrapperReportsMissingStylesheet()
        {
            SaxonWrapper wrapper = new SaxonWrapper();
            wrapper.BaseUri = new Uri(Data);
            wrapper.Stylesheet = "missing.xsl";
            XmlDestination destination = null;

            SaxonWrapperException ex = Assert.Throws<SaxonWrapperException>(() => wrapper.ExecuteTransform(new XmlDocument(), ref destination));

            // A stylesheet that cannot be read is reported as a compilation failure.
            Assert.StartsWith("Stylesheet compilation failed:", ex.Message);
        }

        [Fact]
        public void XPathEvaluatesOverTheDocument()
        {
            SaxonDoc doc = Load("file");

            // The prefix "i" is bound to urn:items for this single evaluation.
            Assert.Equal("2", doc.evaluateXPath("count(//i:item)", "i", "urn:items").ToString());
            // The selected node's OuterXml carries its own namespace declaration.
            Assert.Equal("<item xmlns=\"urn:items\">b</item>", doc.selectSingleChild("//i:item[2]", "i", "urn:items").OuterXml);
            Assert.Null(doc.selectSingleChild("//i:none", "i", "urn:items"));
        }

        [Fact]
        public void SaveAndSerializeWriteTheDocument()
        {
            SaxonDoc doc = Load("file");
            // Fixed temp file names are overwritten on every run.
            string saved = Path.Combine(Path.GetTempPath(), "saxondoc-saved.xml");
            string serialized = Path.Combine(Path.GetTempPath(), "saxondoc-serialized.xml");

            Assert.True(doc.save(saved, true));
            // getSerializer gives a destination that writes the transform's HTML straight to the
            // file.
            doc.ExecuteTransform(ListXsl, doc.getSerializer(serialized, true, ""), null, null);

            Assert.Equal(doc.xmlDocument.OuterXml, new SaxonDoc(new FileInfo(saved)).xmlDocument.OuterXml);
            // Bytes from getBytes reload into a document with the same root.
            Assert.Equal("list", new SaxonDoc(doc.getBytes()).rootNodeName);
            Assert.Equal("list", doc.xDocument.Root.Name.LocalName);
            Assert.Contains("<p>a</p>", File.ReadAllText(serialized));
        }

        [Fact]
        public void SaveOfALatin1DocumentWritesItsDeclaredEncoding()
        {
            string source = Path.Combine(Path.GetTempPath(), "saxondoc-latin1.xml");
            string saved = Path.Combine(Path.GetTempPath(), "saxondoc-latin1-saved.xml");
            File.WriteAllText(source, "<?xml version='1.0' encoding='ISO-8859-1'?><name>S\u00f8ren</name>", System.Text.Encoding.GetEncoding("ISO-8859-1"));

            // The source declares ISO-8859-1 and holds a non-ASCII character; save must write the
            // declared encoding so that reloading reads the same text.
            Assert.True(new SaxonDoc(new FileInfo(source)).save(saved));

            Assert.Equal("S\u00f8ren", new SaxonDoc(new FileInfo(saved)).xmlDocument.DocumentElement.InnerText);
        }
    }
}
