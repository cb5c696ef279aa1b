/*
 * Configuration shapes for connectors. Startup binds JavaProxySettings from its section into a
 * singleton, and binds JavaProxyConnectorSettings separately from its own section as options.
 */
using CalreVik.Connectivity.Common.Enums;

using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CalreVik.Connectivity.Api.Settings
{
    public class JavaProxyConnectorSettings
    {
        public ConnectivityTypeEnum ConnectivityType { get; set; }

        public ConnectorTypeEnum ConnectorType { get; set; }

        public string DirectoryName { get; set; }

        public string TraverseTargetKey { get; set; }

        public string FileName { get; set; }   
        
        public string FolderTmp { get; set; }

        public IDictionary<string,string> KeysMapping { get; set; }
    }

    public class JavaProxySettings
    {

        /// <summary>
        /// Starts empty, so a missing section still yields an empty list rather than null.
        /// </summary>
        public virtual List<JavaProxyConnectorSettings> ConnectorsSetting { get; set; } = new List<JavaProxyConnectorSettings>();

        public virtual string ConnectorsBasePath { get; set; }

    }
}
