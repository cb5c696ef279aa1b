/*
 * Connects a cartography run to an SAP BI repository through the infostore provider held by the
 * discovery service. Discover and TestConnection talk to the infostore directly. Traverse instead
 * launches a separate .NET Framework 4.8 executable, passing the connection settings as
 * command-line arguments, and then reads back the JSON file named after the element.
 * ExtendDiscover and ExtendTraverse return empty results.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Autofac;
using CalreVik.Connectivity.Core.Cartography;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Framework.CommandExecutions;
using CalreVik.Framework.DependencyInjection;
using MoreLinq;
using NLog;

namespace CalreVik.Connectivity.SAPBIUniversCSharp;

public class SapBiUniversConnectivityConnector : ConnectivityConnectorNet48ApplicationCaller
{
    /// <summary>
    /// Supplies the infostore provider used by Discover, Traverse and TestConnection; its
    /// Authentication value was already normalised when the service was built.
    /// </summary>
    public SAPBIUniversDiscoveryService DiscoveryService { get; set; }

    public SapBiUniversConnectivityConnector(SAPBIUniversDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger) : base(parameters, logger)
    {
        DiscoveryService = discoveryService;
    }

    public override ICartographyResult Discover()
    {
        Logger.Info("Processing data from SAP BI Univers");
        var result = new CartographyResult();
        try
        {
            Logger.Debug("Processing Semantic Layer");
            var infostore = DiscoveryService.InfostoreProvider;
            Logger.Debug("Connect To Infostore");
            infostore.Connect();
            Logger.Debug("Get Repository SemanticLayer");
            // Each semantic-layer element from the connected infostore is added to the result, so
            // Connect must succeed before this runs.
            foreach (var semanticElement in infostore.GetRepositorySemanticLayer())
            {
                result.AddElement(semanticElement);
            }

            Logger.Info("End of data processing from SAP BI Univers.");
            // The text summary is built only when debug logging is enabled, so its cost is skipped
            // otherwise.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Result found : " + result.BuildTextSummary());
            }

            infostore.Disconnect();
        }
        catch (Exception e)
        {
            // Failures are logged at debug level with the stack trace, then rethrown unchanged.
            Logger.Debug("Discover : " + e.Message + " " + e.StackTrace);
            throw;
        }

        return result;
    }

    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        // An empty result is returned whatever identifier is given.
        return new CartographyResult();
    }

    public override ICartographyResult Traverse(string uidElement, Guid? stepsHistoryId = null,
        Dictionary<string, string> connectivityfilters = null, CancellationToken? cancellationToken = null)
    {
        Logger.Info("Lancement de l'application SapBiUnivers VB");
        var cInfo = DiscoveryService.InfostoreProvider;
        CancellationTokenRegistration? token = null;

        try
        {
            using var lifetimeScope = ((ILifetimeScope)DependencyLocator.Container).BeginLifetimeScope();
            var exec = lifetimeScope.Resolve<ICommandExecution>();
            // On cancellation, every local process named designer is killed, whichever program
            // started it. The registration stays null when no token is passed.
            token = cancellationToken?.Register(() =>
            {
                var processes = Process.GetProcessesByName("designer");
                if (processes is { Length: > 0 })
                {
                    processes.ForEach(p => p.Kill());
                }
            });
            
            // Each text value is escaped so that embedded quotes and trailing backslashes survive
            // inside the surrounding quotes. The two port values are inserted as they are.
            var paramsToSAPBIUniversApplicationCaller = $"-login \"{EscapeArgument(cInfo.Login)}\" -psw \"{EscapeArgument(cInfo.Password)}\" -srv \"{EscapeArgument(cInfo.ServerName)}\" -cms \"{cInfo.PortCms}\"" +
                                                        $" -rest \"{cInfo.PortRestFull}\" -auth \"{EscapeArgument(cInfo.Authentication)}\" -uid \"{EscapeArgument(uidElement)}\" -log \"{EscapeArgument(Logger.Name)}\"";
            var batFullPath = Path.Combine(GetExecutablePath("SAPBIUnivers"),
                "CalreVik.Connectivity.SAPBIUniversApp.4.8.exe");
            // The password is masked in the logged command line by matching its escaped form
            // literally. Regex.Escape keeps characters such as + or ( in it from acting as pattern
            // syntax.
            Logger.Debug("Begin execute bat with path:" + batFullPath + " with parameter: " +
                         Regex.Replace(paramsToSAPBIUniversApplicationCaller,
                             "-psw \"" + Regex.Escape(EscapeArgument(cInfo.Password)) + "\"", "-psw \"XXXXXXXX\"",
                             RegexOptions.IgnoreCase));
            
            ((CommandExecution)exec).Logger = Logger;
            // Runs the executable with the connector's timeout and the same cancellation token.
            exec.ExecuteCommand(batFullPath, paramsToSAPBIUniversApplicationCaller, GetTimeout(), cancellationToken);
            Logger.Debug("End execute bat");
            // Reads the output from the executable's own folder under the element id, so uid ABC
            // is read from ABC.json.
            return DeserializeOutFileFormExec(Path.Combine(GetExecutablePath("SAPBIUnivers"), uidElement + ".json"));
        }
        catch (Exception e)
        {
            Logger.Error(e, "error during traverse");
            throw;
        }
        finally
        {
            // Disposing the registration stops the kill callback from firing after Traverse has
            // returned or failed.
            token?.Dispose();
        }
    }

    public override ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null,
        CancellationToken? cancellationToken = null)
    {
        // An empty result is returned, and the input result is ignored.
        return new CartographyResult();
    }

    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from SAP BI Univers");
            var connectionResult = new ConnectionResult();
            // Connection errors become a result message keyed LoggingConnectivityError instead of
            // an exception. IsConnectionOk stays false unless IsConnected reports true.
            try
            {
                DiscoveryService.InfostoreProvider.Connect();
                if (DiscoveryService.InfostoreProvider.IsConnected())
                {
                    connectionResult.IsConnectionOk = true;
                }
            }
            catch (Exception ex)
            {
                connectionResult.ReturnMessages.Add(new GlobalConnectivityMessage()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return connectionResult;
        }
        catch (Exception ex)
        {
            // Only failures outside the connect attempt reach this handler; they are logged at
            // error level and rethrown.
            Logger.Error(ex.Message + " " + ex.StackTrace);
            throw;
        }
    }

    /// <summary>
    /// Applies Windows command-line quoting rules to a value that will sit between double quotes.
    /// Null or empty input becomes an empty string.
    /// </summary>
    private static string EscapeArgument(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // Each quote gets an escaping backslash, and any backslashes just before it are doubled:
        // a"b becomes a\"b, and x\" becomes x\\\".
        var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
        // Trailing backslashes are doubled so they do not escape the closing quote the caller
        // adds, e.g. C:\dir\ becomes C:\dir\\.
        return Regex.Replace(escaped, @"(\\+)$", "$1$1");
    }
}
