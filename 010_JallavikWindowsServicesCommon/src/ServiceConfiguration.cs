using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Reflection;

namespace Jallavik.WindowsServices.Common
{

    /// <summary>
    /// Manages service configuration.
    /// </summary>
    /// <remarks>
    /// Use this class to find service configuration information without creating a dependency 
    /// on the service API.
    /// </remarks>
    public static class ServiceConfiguration
    {

        private static List<string> _serviceHostNames = new List<string>();

        /// <summary>
        /// Gets a list of service host names.
        /// </summary>
        /// <remarks>
        /// If no host name can be determined, the list is empty.
        /// </remarks>
        public static List<string> ServiceHostNames
        {
            get { return _serviceHostNames; }
        }

        #region Constructors

        static ServiceConfiguration()
        {
            _isWorkerRoleAvailable = false;
            _hostName = String.Empty;
            _publicIpEndPoint = String.Empty;
            _iisConfigEndpoint = String.Empty;

            // The type initializer runs once per AppDomain, so configuration changes after first
            // use are not seen by these cached values.
            if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["windowsServiceHostAddress"]))
            {
                _hostName = Convert.ToString(ConfigurationManager.AppSettings["windowsServiceHostAddress"]);
            }

            if (!String.IsNullOrEmpty(_hostName))
            {
                try
                {
                    // The cloud assembly is probed only when windowsServiceHostAddress is set; any
                    // failure here, including a missing file, type or property, is swallowed, so
                    // the role values keep their defaults or whatever was assigned before the
                    // failing step.
                    Assembly cloudAssembly = Assembly.LoadFrom("Jallavik.Cloud.dll");
                    Type roleConfigType = cloudAssembly.GetType("Jallavik.Cloud.Azure.RoleConfiguration");
                    _isWorkerRoleAvailable = Convert.ToBoolean(roleConfigType.GetProperty("RoleIsAvailable", BindingFlags.Static | BindingFlags.Public).GetValue(null, null));
                    _publicIpEndPoint = Convert.ToString(roleConfigType.GetProperty("PublicIpEndPoint", BindingFlags.Static | BindingFlags.Public).GetValue(null, null));
                    _iisConfigEndpoint = Convert.ToString(roleConfigType.GetProperty("IISConfigEndpoint", BindingFlags.Static | BindingFlags.Public).GetValue(null, null));

                    // Set up a SyncFxActivationContext for the calling process only if Jallavik.Cloud.Sync.Com.SyncFxActivationContext exists.
                    Type syncActiveContext = cloudAssembly.GetType("Jallavik.Cloud.Sync.Com.SyncFxActivationContext");
                    // This runs after the three role values are read, so a missing activation type
                    // throws here without undoing them.
                    syncActiveContext.InvokeMember("CreateSyncFxActivationContext", BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Public, null, null, null);
                }
                catch (Exception)
                {
                }

                // IsCloud is a fallback consulted only when a configured host address exists and
                // the cloud assembly did not report a role; a non-boolean value makes
                // Convert.ToBoolean throw inside the type initializer, which fails every later use
                // of this class.
                if (!_isWorkerRoleAvailable)
                {
                    _isWorkerRoleAvailable = ConfigurationManager.AppSettings["IsCloud"] != null ? Convert.ToBoolean(ConfigurationManager.AppSettings["IsCloud"]) : false;
                }
            }

            // Reached when windowsServiceHostAddress is absent or empty, so the machine name is
            // used and IsWorkerRoleAvailable stays false even if IsCloud is set.
            if (String.IsNullOrEmpty(_hostName))
            {
                _hostName = Dns.GetHostName();
            }

            if (!String.IsNullOrEmpty(_hostName))
            {
                Console.WriteLine(String.Format("_hostName is {0}", _hostName));
                // Stored lower-cased, while GetHostName returns the original casing; the list
                // holds at most this one entry.
                _serviceHostNames.Add(_hostName.ToLower());
            }
            else
            {
                Console.WriteLine("_hostName is NULL or EMPTY.");
            }
        }

        #endregion

        private static readonly bool _isWorkerRoleAvailable;
        private static readonly string _hostName;
        private static readonly string _publicIpEndPoint;
        private static readonly string _iisConfigEndpoint;

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the service is running using the cloud role.
        /// </summary>
        public static bool IsWorkerRoleAvailable
        {
            get { return _isWorkerRoleAvailable; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the host name on which the service is running, with no protocol information.
        /// </summary>
        /// <returns>A string indicating the domain name.</returns>
        public static string GetHostName()
        {
            return _hostName;
        }

        /// <summary>
        /// Gets the host name of the website, or if WebSiteHostName is not specified, the service host name.
        /// </summary>
        /// <returns>A string indicating the host name of the website.</returns>
        public static string GetWebSiteHostName()
        {
            // Read on every call, unlike the cached values, so a changed WebSiteHostName setting
            // is picked up without reloading the class.
            string webSiteHost = ConfigurationManager.AppSettings["WebSiteHostName"];
            if (String.IsNullOrEmpty(webSiteHost))
            {
                return _hostName;
            }
            else
            {
                return webSiteHost;
            }
        }

        /// <summary>
        /// Gets the public IP end point for inter role communication.
        /// </summary>
        public static string PublicIpEndPoint { get { return _publicIpEndPoint; } }

        /// <summary>
        /// Gets the IIS Config endpoint for configuring Internet Information Services, providing the scheme and the host name.
        /// </summary>
        /// <returns>A string representing the IIS Config server endpoint.</returns>
        public static string GetIISConfigEndpoint()
        {
            return string.Format("http://{0}/config", _iisConfigEndpoint);
        }

        /// <summary>
        /// Gets the certificate prefix for generating certificates for this service.
        /// </summary>
        /// <remarks>
        /// If the service is running in a cloud environment, the certificate prefix
        /// should be CLOUDAPP, Otherwise, it should be the name of the machine
        /// where the service is running.
        /// </remarks>
        /// <returns>A string representing the certificate prefix for a particular service.</returns>
        public static string GetCertificatePrefix()
        {
            // An explicit CertificatePrefix wins over both the cloud default and the machine name.
            string certPrefix = ConfigurationManager.AppSettings["CertificatePrefix"];

            if (String.IsNullOrEmpty(certPrefix))
            {
                if (IsWorkerRoleAvailable)
                {
                    return "CLOUDAPP";
                }
                else
                {
                    // Asks DNS afresh rather than using the cached host name, so a configured
                    // windowsServiceHostAddress does not affect the prefix.
                    return Dns.GetHostName();
                }
            }
            else
            {
                return certPrefix;
            }
        }
        #endregion

    }

}
