/*
 * Loads a whole file from disk into a CSV cartography element named by its path, whose Stream
 * holds the file's text decoded as UTF-8.
 */
using CalreVik.Connectivity.Core.Cartography.Csv;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Csv;
using NLog;
using System.Text;

namespace CalreVik.Connectivity.Csv
{
  public class CsvConnectivityService : ICsvDiscoveryService
  {
    private readonly ILogger _logger;

    public CsvConnectivityService(ILogger logger) 
    {
      _logger = logger;
    }

    public ICartographyElement ReadLine(string path, int? limitLineRead)
    {
      var element = new CsvElement() { Name = path};

      using (var ms = new MemoryStream())
      {
        // A missing file is logged rather than thrown, and the element comes back with Stream
        // unset.
        if (!File.Exists(path))
        {
          _logger.Error($@"The file {path} does not exist");
          return element;
        }

        var fileStream = File.Open(path, FileMode.Open);

        // The whole file is buffered in memory before decoding, so memory use grows with file
        // size.
        fileStream.CopyTo(ms);
        UTF8Encoding utf8 = new UTF8Encoding(true);
        byte[] array = ms.ToArray();
        element.Stream = utf8.GetString(array, 0, array.Length);

        fileStream.Close();
      }

      return element;
    }
  }
}
