/*
 * Locates the desktop installation by checking Program Files and then Program Files (x86) for a
 * bin folder that holds msmdsrv.exe, and returns null when neither does. Every read of the
 * property probes the disk again. The version comes from PBIDesktop.exe in the same folder, cut to
 * major.minor.build. Is64Bit reports the operating system, not the folder that was found.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CalreVik.Connectivity.PowerBI.Tools.Utils
{
    /// <summary>
    /// Finds the Power BI Desktop installation whose bin folder holds the Analysis Services server.
    /// </summary>
    public class DependenciesResolver
    {
        public PowerBIDesktopInstallation PowerBIDesktopInstallation
        {
            get
            {
                // In a 32-bit process on 64-bit Windows, ProgramFiles already points to the x86
                // folder, so both entries can name the same path.
                var installDir = new[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 }
                    .Select(f => Path.Combine(Environment.GetFolderPath(f), "Microsoft Power BI Desktop", "bin"))
                    .FirstOrDefault(d => File.Exists(Path.Combine(d, "msmdsrv.exe")));
                if (installDir == null)
                {
                    return null;
                }
                // GetVersionInfo throws FileNotFoundException when PBIDesktop.exe is missing, even
                // if msmdsrv.exe was found.
                var versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(installDir, "PBIDesktop.exe"));
                return new PowerBIDesktopInstallation
                {
                    InstallDir = installDir,
                    ProductVersion = versionInfo.ProductVersion,
                    Version = new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart),
                    Is64Bit = Environment.Is64BitOperatingSystem
                };
            }
        }
    }
}
