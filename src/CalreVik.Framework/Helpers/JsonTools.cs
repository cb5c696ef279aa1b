/*
 * Deserializes JSON from a stream or a string with Newtonsoft.Json, honouring $type hints and
 * $id/$ref reference markers.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Newtonsoft.Json;
using NLog;

namespace CalreVik.Framework.Helpers
{
  public static class JsonTools
  {
    private static ILogger _logger = LogManager.GetCurrentClassLogger();

    [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
    public static T DeserializeStream<T>(Stream stream)
    {
      // Disposing the StreamReader also closes the caller's stream.
      using (var streamReader = new StreamReader(stream))
      {
        using (var jsonTextReader = new JsonTextReader(streamReader))
        {
          // Replace builds new objects instead of filling constructor-created ones. JSON nulls
          // leave members unset.
          var serializer = new JsonSerializer
          {
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore
          };
          return serializer.Deserialize<T>(jsonTextReader);
        }
      }
    }


    public static T Deserialize<T>(string value)
    {
      // Null and missing-member handling stay at the library defaults here.
      var settings = new JsonSerializerSettings
      {
        TypeNameHandling = TypeNameHandling.Auto,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        PreserveReferencesHandling = PreserveReferencesHandling.Objects
      };
      return JsonConvert.DeserializeObject<T>(value, settings);
    }
  }
}
