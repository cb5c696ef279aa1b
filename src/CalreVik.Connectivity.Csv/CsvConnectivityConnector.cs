/*
 * Exposes a CSV file as a cartography result. Discover and Traverse look up the "Path" entry in
 * the connectivity parameters, pass its value to the injected discovery service, and wrap the
 * single element it returns in a new CartographyResult. Both methods log when they start and
 * finish. On any exception they log the message and stack trace, then rethrow.
 */
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography.Csv;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Csv
{
  public class CsvConnectivityConnector : IConnectivityConnector
  {
    private readonly ICsvDiscoveryService _discoveryService;
    private readonly ConnectivityParameters _connectivityParameters;
    private readonly ILogger _logger;

    public CsvConnectivityConnector(ICsvDiscoveryService discoveryService, 
      ConnectivityParameters connectivityParameters, ILogger logger)
    {
      _discoveryService = discoveryService;
      _connectivityParameters = connectivityParameters;
      _logger = logger;
    }

    public ICartographyResult Discover()
    {
      try
      {
        _logger.Info("Processing data from Csv");
        var result = new CartographyResult();

        // Takes the first parameter whose key is exactly "Path"; the comparison is case-sensitive,
        // so a key of "path" is not matched.
        var path = _connectivityParameters.Parameters.FirstOrDefault(p => p.Key == "Path");

        if (path == null) 
        { 
          // Discover stops here when no Path entry exists; the catch below logs this exception and
          // then rethrows it.
          throw new ArgumentException("path is empty");
        }

        // The service returns an element even when the file is missing, with only its Name set, so
        // the result still holds one element.
        var element = _discoveryService.ReadLine(path.Value, null);

        result.AddElement(element);
        
        _logger.Info("End processing data from Csv");

        return result;
      }
      catch (Exception ex)
      {
        _logger.Error(ex.Message + " "+ ex.StackTrace);
        // A bare throw rather than throw ex keeps the original stack trace for callers.
        throw;
      }
    }

    public ICartographyResult ExtendDiscover(string identifiant)
    {
      return new CartographyResult();
    }

    public ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null, Dictionary<string, string>? connectivityfilters = null, CancellationToken? cancellationToken = null)
    {
      try
      {
        _logger.Info("Processing data from Csv");
        var result = new CartographyResult();

        var path = _connectivityParameters.Parameters.FirstOrDefault(p => p.Key == "Path");

        var element = _discoveryService.ReadLine(path.Value, null);

        result.AddElement(element);

        _logger.Info("End processing data from Csv");

        return result;
      }
      catch (Exception ex)
      {
        _logger.Error(ex.Message + " " + ex.StackTrace);
        throw;
      }
    }

    public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
    {
      throw new NotImplementedException();
    }

    public IConnectionResult TestConnection()
    {
      throw new NotImplementedException();
    }
  }
}
