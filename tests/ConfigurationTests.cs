/*
 * Checks two static configuration readers against real inputs. ConfigReader is loaded from an
 * appSettings file written to the temp folder, then changed in memory. ServiceConfiguration is
 * read with none of its host settings present, so its host values fall back to the machine's DNS
 * name. Both classes hold process-wide state, so values loaded by the first test are still there
 * for the second.
 */
using System;
using System.IO;
using System.Net;
using EvnoRex.ConfigurationManager;
using Jallavik.WindowsServices.Common;
using Xunit;

namespace Tests
{
    // 003 ConfigReader and 010 ServiceConfiguration.
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigReaderReadsFileThenOverridesAndResets()
        {
            string path = Path.Combine(Path.GetTempPath(), "cfgreader.config");
            File.WriteAllText(path, "<configuration><appSettings><add key=\"a\" value=\"1\"/>"
                + "<add key=\"WrittenForms\" value=\"Other\"/></appSettings></configuration>");
            ConfigReader.InitFromFile(path);
            Assert.Equal("1", ConfigReader.GetValue("a", "x"));
            Assert.Equal("x", ConfigReader.GetValue("missing", "x"));
            // WrittenForms is only kept when it says Radiology.
            Assert.Equal("none", ConfigReader.GetValue("WrittenForms", "none"));
            // A second SetValue on a key that already exists leaves the first value, so b still
            // reads 2. Reset removes a key, after which GetValue returns the caller's default.
            ConfigReader.SetValue("b", "2");
            ConfigReader.SetValue("b", "3");
            Assert.Equal("2", ConfigReader.GetValue("b", "x"));
            ConfigReader.Reset("a");
            Assert.Equal("x", ConfigReader.GetValue("a", "x"));
        }

        [Fact]
        public void ServiceConfigurationFallsBackToTheMachineName()
        {
            // No windowsServiceHostAddress, CertificatePrefix or WebSiteHostName configured.
            string host = Dns.GetHostName();
            Assert.Equal(host, ServiceConfiguration.GetHostName());
            Assert.Contains(host.ToLower(), ServiceConfiguration.ServiceHostNames);
            Assert.Equal(host, ServiceConfiguration.GetWebSiteHostName());
            Assert.False(ServiceConfiguration.IsWorkerRoleAvailable);
            Assert.Equal(host, ServiceConfiguration.GetCertificatePrefix());
            // The host part of this endpoint is empty here, not the machine name.
            Assert.Equal("http:///config", ServiceConfiguration.GetIISConfigEndpoint());
        }
    }
}
