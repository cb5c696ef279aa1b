/*
 * Routes the program's trace to NLog. TracingLog prefixes each message with the "Type.Method" of
 * the given method and logs exceptions as errors. LogSetup replaces the whole NLog configuration
 * with a single file target. FileSystemUtils reads and writes JSON and text files synchronously.
 */
using System.Reflection;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace CalreVik.Connectivity.SAPBIUnivers.Services
{
    /// <summary>
    /// Writes the trace of the extraction program, each line tagged with the calling method.
    /// </summary>
    public static class TracingLog
    {
        private static readonly ILogger Logger = LogManager.GetLogger("SAPBIUniversApp");

        public static void Trace(MethodBase method, object message)
        {
            // A null method gives an empty prefix, so the logged line starts with ": ".
            var caller = method == null ? "" : $"{method.DeclaringType?.Name}.{method.Name}";
            if (message is Exception exception)
            {
                // Exceptions go out at Error level with their details; every other message goes
                // out at Info.
                Logger.Error(exception, caller);
            }
            else
            {
                Logger.Info($"{caller}: {message}");
            }
        }
    }

    public static class LogSetup
    {
        /// <summary>
        /// Sends every log line to the given file.
        /// </summary>
        public static void SetupLogs(string logFilePath)
        {
            var configuration = new LoggingConfiguration();
            var file = new FileTarget("trace") { FileName = logFilePath };
            // Every level goes to the file. Assigning Configuration discards any earlier rules, so
            // lines logged before this call follow the previous configuration.
            configuration.AddRuleForAllLevels(file);
            LogManager.Configuration = configuration;
        }
    }

    public static class FileSystemUtils
    {
        public static T ReadJsonFileAsync<T>(string path)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }

        public static void WriteStringAsync(string path, string content)
        {
            File.WriteAllText(path, content);
        }
    }
}
