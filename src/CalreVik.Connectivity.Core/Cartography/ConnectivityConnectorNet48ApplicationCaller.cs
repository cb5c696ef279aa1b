/*
 * Provides shared helpers for connectors whose results come from an external application rather
 * than from in-process discovery. The helpers locate that application's executable, give a run
 * time limit in milliseconds, and read back a JSON result file, deleting it once read.
 * Configuration is looked up through the global dependency container and falls back to built-in
 * defaults when no IConfiguration is registered. Derived connectors implement the five connector
 * operations themselves and can call these helpers in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Autofac;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Framework.Helpers;
using CalreVik.Connectivity.Common.Const;
using NLog;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functions.Traverse;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.Extensions.Configuration;

namespace CalreVik.Connectivity.Core.Cartography
{
    /// <summary>
    /// Keeps no connection state of its own, so each helper works only from configuration or the
    /// path it is given.
    /// </summary>
    public abstract class ConnectivityConnectorNet48ApplicationCaller : IConnectivityConnector
    {
        protected readonly ILogger Logger;

        public abstract IConnectionResult TestConnection();

        public abstract ICartographyResult Discover();

        public abstract ICartographyResult ExtendDiscover(string identifiant);

        public abstract ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null);

        public abstract ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null, Dictionary<string, string>? connectivityfilters = null, CancellationToken? cancellationToken = null);

        protected ConnectivityConnectorNet48ApplicationCaller(ConnectivityParameters parameters, ILogger? logger = null)
        {
            Logger = logger;
        }

        /// <summary>
        /// Returns the base folder joined with connectivityName; with no configuration on Windows,
        /// the name "X" gives "c:\Files\X", because Path.Combine adds no separator when the base
        /// already ends with one.
        /// </summary>
        protected string GetExecutablePath(string connectivityName)
        {
            string path = "c:" + Path.DirectorySeparatorChar + "Files" + Path.DirectorySeparatorChar;

            // When IConfiguration is not registered, or the section has no value, the hard-coded
            // base folder is kept.
            if (DependencyLocator.Container.IsRegistered<IConfiguration>())
            {
                IConfiguration configurationManager = DependencyLocator.Container.Resolve<IConfiguration>();

                string? pathFromConfig = configurationManager.GetSection("Net48ConnectivityApplication").Value;

                if (pathFromConfig != null)
                {
                    path = pathFromConfig;
                }
            }

            return Path.Combine(path, connectivityName);
        }

        /// <summary>
        /// The result is in milliseconds: 600000 is 10 × 60 × 1000.
        /// </summary>
        protected int GetTimeout()
        {
            int timeout = 600000; // Valeur par défaut à 10 min

            if (DependencyLocator.Container.IsRegistered<IConfiguration>())
            {
                IConfiguration configurationManager = DependencyLocator.Container.Resolve<IConfiguration>();

                string? pathFromConfig = configurationManager.GetSection("TimeoutNet48ConnectivityApplication").Value;

                if (pathFromConfig != null)
                {
                    // A configured value that is not a whole number makes int.Parse throw a
                    // FormatException instead of falling back to the default.
                    timeout = int.Parse(pathFromConfig);
                }
            }

            return timeout;
        }

        /// <summary>
        /// Reads the whole file as a CartographyResult, deletes it, then rejects a result that is
        /// null or empty; every failure surfaces as a TechnicalException with the same message, and
        /// only the log tells the cases apart.
        /// </summary>
        protected ICartographyResult DeserializeOutFileFormExec(string pathFile)
        {
            if (!File.Exists(pathFile))
            {
                Logger.Error("Not possible return cartography result because there are an error in the connector");
                Logger.Error("File \"" + pathFile + "\" not exist");
                throw new TechnicalException("Not Found result");
            }

            CartographyResult? result = JsonTools.Deserialize<CartographyResult>(File.ReadAllText(pathFile));
            // The file is deleted before validation, so a rejected result is also removed and
            // cannot be read again.
            File.Delete(pathFile);

            // A result with neither cartography elements nor messages is treated as a failure, the
            // same as unparsable JSON; the application's own error comes back as a message.
            if (result == null || result.CartographyElements.Count == 0 && result.GlobalConnectivityMessages.Count == 0)
            {
                Logger.Error("The file \"" + pathFile + "\" is empty or not valid");
                throw new TechnicalException("Not Found result");
            }

            return result;
        }
    }
}
