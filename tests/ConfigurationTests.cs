using System.IO;
using EvnoRex.ConfigurationManager;
using Xunit;

namespace Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigReaderReadsValuesFromFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "cfgreader.config");
            File.WriteAllText(path, "<configuration><appSettings><add key=\"a\" value=\"1\"/></appSettings></configuration>");
            ConfigReader.InitFromFile(path);
            Assert.Equal("1", ConfigReader.GetValue("a", "x"));
            Assert.Equal("x", ConfigReader.GetValue("missing", "x"));
        }
    }
}
