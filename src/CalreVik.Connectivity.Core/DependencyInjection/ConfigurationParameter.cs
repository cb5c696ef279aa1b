/*
 * Reads connectivity settings from the IConfiguration resolved through DependencyLocator on every
 * call. Built-in defaults apply when a key is missing or empty. The directory getter also creates
 * the folder on disk, and the timeout feeds the HttpClient built by ApiRestDiscoveryService.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Connectivity.Core.DependencyInjection
{
    public static class ConfigurationParameter
    {
        public const string PowerBIDesktopPathKey = "PowerBIDesktopPath";
        
        public const string ConnectivityDirectoryKey = "ConnectivityDirectory";
        
        public const string ConnectivityProxyKey = "ConnectivityProxy";
        
        public const string TimeoutHttpConnectivityInMs = "TimeoutHttpConnectivityInMs";
        
        /// <summary>
        /// A missing key and a key with a null value both come back as an empty string, so callers
        /// test with IsNullOrEmpty.
        /// </summary>
        private static string GetParameter(string key)
        {
            var config = DependencyLocator.Container.Resolve<IConfiguration>();
            if (config.GetSection(key).Value == null)
            {
                return string.Empty;
            }
            return config.GetSection(key).Value;
        }

        public static string GetConnectivityDirectory()
        {
            var directory = string.Empty;
            var parameter = GetParameter(ConnectivityDirectoryKey);
            if (string.IsNullOrEmpty(parameter))
            {
                directory = @$"c:{Path.DirectorySeparatorChar}Files{Path.DirectorySeparatorChar}";
            }
            else
            {
                directory = parameter;
            }

            //if the directory doesn't exist we should create it
            if (!Directory.Exists(directory))
            {
                // Every caller gets a directory that exists. CreateDirectory throws if the path
                // cannot be created.
                Directory.CreateDirectory(directory);
            }

            //We should add the directory separator at the end if it doesn't exist
            if (!directory.EndsWith($"{Path.DirectorySeparatorChar}"))
            {
                directory += Path.DirectorySeparatorChar;
            }

            return directory;
        }

        public static string GetPowerBIDesktopPath()
        {
            var directory = string.Empty;
            var parameter = GetParameter(PowerBIDesktopPathKey);

            if (string.IsNullOrEmpty(parameter))
            {
                // Unlike the connectivity directory, this path is neither checked nor created.
                directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $@"Microsoft{Path.DirectorySeparatorChar}Power BI Desktop");
            }
            else
            {
                directory = parameter;
            }
            return directory;
        }
        
        /// <summary>
        /// Returns null when the ConnectivityProxy section is absent. Otherwise the configuration
        /// binder fills Proxy by matching property names, not by the Newtonsoft attributes.
        /// </summary>
        public static Proxy GetConnectivityProxy()
        {
            Proxy configurationProxy = null;
            var config = DependencyLocator.Container.Resolve<IConfiguration>();
            if (config.GetSection(ConnectivityProxyKey).Exists())
            {
                configurationProxy = config.GetSection(ConnectivityProxyKey).Get<Proxy>();
            }

            return configurationProxy;
        }
        
        public static int GetTimeoutHttpConnectivity()
        {
            var timeoutHttpConnectivity = 100000;
            var parameter = GetParameter(TimeoutHttpConnectivityInMs);
            if (!string.IsNullOrEmpty(parameter))
            {
                // The default is 100000 ms. Text that is not an integer gives 0, because TryParse
                // overwrites its out value on failure.
                int.TryParse(parameter, out timeoutHttpConnectivity);
            }

            return timeoutHttpConnectivity;
        }
    }
}
