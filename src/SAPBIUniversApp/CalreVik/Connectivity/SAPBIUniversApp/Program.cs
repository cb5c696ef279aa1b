/*
 * Runs in one of two modes. When the first argument is "-login", it pairs the arguments into
 * options, traverses the universe with that uid and writes the result to "<uid>.json" beside the
 * program, then exits. Otherwise it resolves the contract, output, wrapper and log paths, sets up
 * logging and loads the contract into the shared _outputContract. It then passes the contract to
 * the proxy's WrapUniversesAsync. Each completed service request is saved by a handler into a
 * per-machine, per-hour response folder, and service errors are only traced.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.SAPBIUnivers;
using CalreVik.Connectivity.SAPBIUnivers.Services;
using NLog;

namespace CalreVik.Connectivity.SAPBIUniversApp
{
    internal class Program
    {
        /// <summary>
        /// Shared by Main and both event handlers; Main subscribes the handlers before making any
        /// proxy call.
        /// </summary>
        private static readonly BiServicesProxy _biServices = new BiServicesProxy(ConnectivityConstants.BiServicesBaseUrl);
        internal static string _appDir;
        internal static string _instanceDir;
        internal static string _logsDir;
        internal static string _logFilePath;
        internal static string _contractJsonPath;
        internal static string _outputJsonPath;
        internal static string _wrapperJsonPath;
        /// <summary>
        /// Read by the request-completed handler to name response files from its SystemNumber, so
        /// it is initialised with an empty contract before any request can complete.
        /// </summary>
        internal static ExtractContract.Connectivity _outputContract;

        /// <summary>
        /// This program is to extract the SAP informations such as Universes and write the required information to a wrapper JSon file.
        /// Name or Id of the Universe can be used to generate the SAP Broker json.
        /// Parameters: Trace file path, main contract file with server info and services notation, Output JSon, and SAP universe parameters (if any).
        /// <SAPUniverse ID="Name or ID" ConnectionName="local connection name"/>
        /// If the Univers info is not passed, this app will generate all intances and universes.
        /// </summary>
        /// <param name="args"></param>
        private static void Main(string[] args)
        {
            // The SAP BI universe connector starts this program with -login -psw -srv -cms -rest -auth -uid -log
            // and reads the universe's cartography result from "<uid>.json" beside the program.
            if (args.Length > 0 && args[0] == "-login")
            {
                // Pairs arguments as flag then value, so "-login u -psw p" gives
                // {"-login":"u","-psw":"p"}. An odd trailing argument is dropped, and a repeated
                // flag makes ToDictionary throw.
                var options = Enumerable.Range(0, args.Length / 2).ToDictionary(i => args[2 * i], i => args[2 * i + 1]);
                // Any of these flags missing from the arguments throws a KeyNotFoundException at
                // this lookup.
                var connector = new SAPBIUniversConnectivityConnector(new SAPBIUniversDiscoveryService(options["-login"], options["-psw"], options["-srv"], options["-cms"], options["-rest"], options["-auth"]));
                // Auto type names and preserved object references let a reader using the same
                // settings rebuild the same object graph, including derived types and shared
                // instances.
                File.WriteAllText(Path.Combine(AppContext.BaseDirectory, options["-uid"] + ".json"), Newtonsoft.Json.JsonConvert.SerializeObject(connector.ReportingTraverse(options["-uid"]),
                    new Newtonsoft.Json.JsonSerializerSettings { TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto, PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.Objects }));
                // Exiting here keeps the wrapper flow below from running in this mode.
                Environment.Exit(0);
            }

            //Setupt the instance folder
            _logsDir = Path.Combine(Environment.CurrentDirectory, "WrapperLogs");
            _appDir = Path.Combine(Environment.CurrentDirectory);
            // For example, "HOST_USER" under the current directory; response files are stored
            // below it.
            _instanceDir = Path.Combine(_appDir, $"{Environment.MachineName}_{Environment.UserName}");
            _contractJsonPath = string.Empty;
            _outputJsonPath = string.Empty;
            _wrapperJsonPath = Path.Combine(_appDir, ConnectivityConstants.JsonWrapperFile);
            _logFilePath = Path.Combine(_logsDir, string.Format("TraceRSUniverExtractApp_{0:yyyyMMddhhmm}.log", DateTime.Now));
            _outputContract = new ExtractContract.Connectivity();

            try
            {
                _biServices.ServiceErrorOccured += new ServiceErrorDelegate(BiServices_ServiceErrorOccured);
                _biServices.ServiceRequestCompleted += new ServiceRequestCompletedDelegate(BiServices_ServiceRequestCompleted);

                // Sample folder five levels above the current directory, keyed by machine and
                // user, used only when no arguments are given.
                string rootFolder = Path.Combine(Environment.CurrentDirectory, @"..\..\..\..\..", $@"CalreVik.Connectivity.SAPBIUnivers\SampleJSon\{Environment.MachineName}_{Environment.UserName}");

                //Start testing
                if (args.Length == 0 && Directory.Exists(rootFolder))
                {
                    Trace.WriteLine("Root folder exists.");
                    var files = Directory.GetFiles(rootFolder);

                    // Picks the first file whose path contains ".json" and the output marker.
                    // First throws if none matches, which is caught below and exits with code 1.
                    _outputJsonPath = files.Where(x => x.Contains(".json") && x.Contains(ConnectivityConstants.JsonOuput)).First();
                    _contractJsonPath = files.Where(x => x.Contains(".json") && x.Contains(ConnectivityConstants.JsonContract)).First();

                } else if (args.Length == 4)
                {
                    Trace.WriteLine("Receiving input path from args.");
                    _outputJsonPath = args[0];
                    _contractJsonPath = args[1];
                    _wrapperJsonPath = args[2];
                    _logFilePath = args[3];
                }

                // The folder and file are created before SetupLogs, which is given the file path.
                if (!Directory.Exists(_logsDir))
                    Directory.CreateDirectory(_logsDir);

                if (!File.Exists(_logFilePath))
                    File.Create(_logFilePath).Close();

                LogSetup.SetupLogs(_logFilePath);

                TracingLog.Trace(MethodBase.GetCurrentMethod(), "Tracing start");
                TracingLog.Trace(MethodBase.GetCurrentMethod(), Environment.CommandLine);
                TracingLog.Trace(MethodBase.GetCurrentMethod(), string.Format("Logs folder: {0}", _logsDir));

                TracingLog.Trace(MethodBase.GetCurrentMethod(), $"_outputJsonPath: {_outputJsonPath}");
                TracingLog.Trace(MethodBase.GetCurrentMethod(), $"_contractJsonPath: {_contractJsonPath}");
                TracingLog.Trace(MethodBase.GetCurrentMethod(), $"_wrapperJsonPath: {_wrapperJsonPath}");
                TracingLog.Trace(MethodBase.GetCurrentMethod(), $"_logFilePath: {_logFilePath}");

                // Replaces the empty contract with the one read from the contract file, so later
                // requests name their files from the real system number.
                _outputContract = FileSystemUtils.ReadJsonFileAsync<ExtractContract.Connectivity>(_contractJsonPath);

                var universInput = string.Empty;
                // Arguments after the fourth are joined with spaces. A universe element split by
                // the shell, such as `<SAPUniverse ID="X"` and `ConnectionName="c"/>`, is rebuilt
                // as one string.
                if(args.Length > 4)
                    universInput = string.Join(" " , args.Skip(4));

                TracingLog.Trace(MethodBase.GetCurrentMethod(), $"Universe data: {universInput}");

                _biServices.WrapUniversesAsync(_outputContract, _outputJsonPath, _wrapperJsonPath, universInput);
            }
            catch (Exception ex)
            {
                // Any failure during setup or wrapping is traced and ends the process with code 1;
                // reaching the end gives code 0.
                TracingLog.Trace(MethodBase.GetCurrentMethod(),ex);
                Environment.Exit(1);
            }

            TracingLog.Trace(MethodBase.GetCurrentMethod(), "Tracing program successfully executed");
            Environment.Exit(0);
        }

        private static void BiServices_ServiceRequestCompleted(object sender, ServiceRequestCompletedEventArgs e)
        {
            // One folder per day and hour under the instance folder, so responses are grouped by
            // when they arrived.
            string instanceFolder = Path.Combine(_instanceDir, string.Format("{0:yyyyMMdd-hh}", DateTime.Now));
            string responseFolder = Path.Combine(instanceFolder, "ResponseServices");

            if (!Directory.Exists(responseFolder))
                Directory.CreateDirectory(responseFolder);

            StringBuilder raw_response = new StringBuilder();
            raw_response.Append(e.RawResponse.ToString());

            //Create the filepath where the ourput will be
            string outputFilePath =
                Path.Combine(responseFolder,
                    $"{StringHasher.ComputeStringHash(e.Uri.ToString())}_{StringHasher.ComputeStringHash(_outputContract.BIReportingApplication.SystemNumber)}_{DateTime.Now.ToString("yyyyMMddHH")}");

            if (!Directory.Exists(Path.GetDirectoryName(_logFilePath)))
                Directory.CreateDirectory(Path.GetDirectoryName(_logFilePath));

            // A '^' is appended after each raw response before it is written.
            FileSystemUtils.WriteStringAsync(outputFilePath, raw_response.Append('^').ToString());
        }

        private static void BiServices_ServiceErrorOccured(object sender, ServiceErrorEventArgs e)
        {
            // Errors are only traced here; they do not stop the run.
            TracingLog.Trace(MethodBase.GetCurrentMethod(),e.Problem);
        }
    }
}
