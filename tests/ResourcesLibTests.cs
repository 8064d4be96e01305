/*
 * Checks that the resource wrapper's two help addresses are the relative Requirements and
 * DocumentSetup pages under help/.
 */
using ResourcesLib;
using Xunit;

namespace Tests
{
    public class ResourcesLibTests
    {
        [Fact]
        public void HelpUrlsComeFromSettings()
        {
            Assert.Equal("help/Requirements.html", resourceWrapper.RequirementsHelpUrl);
            Assert.Equal("help/DocumentSetup.html", resourceWrapper.DocumentSetupHelpUrl);
        }
    }
}
