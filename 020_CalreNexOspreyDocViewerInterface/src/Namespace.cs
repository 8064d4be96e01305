using System;

namespace CalreNex.Osprey.DocViewerInterface.Contracts
{
    /// <summary>
    /// Namespace constants
    /// </summary>
    public static class Namespace
    {
        /// <summary>
        /// Namespace uri
        /// </summary>
        public const string Uri = "http://www.calrenex.com/Osprey/DocViewerInterface";
    }
}
