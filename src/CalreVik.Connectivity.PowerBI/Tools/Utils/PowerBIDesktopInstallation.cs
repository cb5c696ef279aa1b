/*
 * Holds one Power BI Desktop installation's version text, parsed version, 64-bit flag and install
 * directory.
 */
using System;

namespace CalreVik.Connectivity.PowerBI.Tools.Utils
{
    public class PowerBIDesktopInstallation
    {
        public string ProductVersion { get; set; }
        public Version Version { get; set; }
        public bool Is64Bit { get; set; }
        public string InstallDir { get; set; }
    }
}
