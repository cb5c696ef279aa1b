// Stand-in: the local Analysis Services server of Power BI Desktop (msmdsrv.exe) is a host program
// that is not rebuilt here. This wrapper starts it from the installation when there is one.
using System;
using System.Diagnostics;
using System.IO;
using CalreVik.Connectivity.PowerBI.Tools.Utils;

namespace CalreVik.Connectivity.PowerBI.Tools.AnalysisServicesServer
{
    /// <summary>
    /// Settings of the local server instance: its working folder.
    /// </summary>
    public class ASInstanceConfig
    {
        public string DataDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "CalreVik.PowerBI.AS");
    }

    public class AnalysisServicesServer : IDisposable
    {
        private readonly ASInstanceConfig _config;
        private readonly DependenciesResolver _dependenciesResolver;
        private Process _process;

        public AnalysisServicesServer(ASInstanceConfig config, DependenciesResolver dependenciesResolver)
        {
            _config = config;
            _dependenciesResolver = dependenciesResolver;
        }

        public bool HideWindow { get; set; }

        public void Start()
        {
            var installation = _dependenciesResolver.PowerBIDesktopInstallation
                ?? throw new FileNotFoundException("No Power BI Desktop installation with its Analysis Services server (msmdsrv.exe) was found.");
            Directory.CreateDirectory(_config.DataDirectory);
            _process = Process.Start(new ProcessStartInfo(Path.Combine(installation.InstallDir, "msmdsrv.exe"), $"-c -n \"CalreVik\" -s \"{_config.DataDirectory}\"")
            {
                UseShellExecute = false,
                CreateNoWindow = HideWindow
            });
        }

        public void Dispose()
        {
            if (_process != null && !_process.HasExited)
            {
                _process.Kill();
            }
            _process?.Dispose();
        }
    }
}
