/*
 * Declares the factory that resolves a connector for a connector type and its settings, and
 * accepts a logger; ApiModule binds ConnectorFactory to it with a new instance per resolution.
 */
using CalreVik.Connectivity.Api.Constants;
using CalreVik.Connectivity.Cognos;
using CalreVik.Connectivity.Common.Constants;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.DataLakeGen2;
using CalreVik.Connectivity.JavaProxy;
using CalreVik.Connectivity.MySQLCompatibility;
using CalreVik.Connectivity.PowerBI;
using CalreVik.Connectivity.Snowflake;
using CalreVik.Connectivity.Starburst;
using CalreVik.Connectivity.Stambia;
using CalreVik.Connectivity.Talend;
using CalreVik.Framework.SettingsFile;
using NLog;
using System.Collections.Generic;
using Autofac;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Connectivity.SAPBI;
using CalreVik.Connectivity.SAPBIIdt;
using CalreVik.Connectivity.SAPBIUniversCSharp;
using CalreVik.Connectivity.Strategy;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Api.DependencyInjection;
using CalreVik.Connectivity.SAPHana;
using CalreVik.Connectivity.SSRS;
using Autofac.Extensions.DependencyInjection;
using CalreVik.Connectivity.SAPBIDocument;
using CalreVik.Connectivity.BigQuery;
using Microsoft.Extensions.Configuration.UserSecrets;
using CalreVik.Connectivity.SSIS;
using Microsoft.Extensions.Hosting;

namespace CalreVik.Connectivity.Api.Factories
{
    public interface IConnectorFactory
    {
        /// <summary>
        /// Takes the caller's connector type and the raw key-value connection settings and returns
        /// an IConnectivityConnector for them.
        /// </summary>
        IConnectivityConnector GetConnector(ConnectorTypeEnum connectorType, Dictionary<string, string> connectivityParameters);
        /// <summary>
        /// Hands an NLog logger to the factory in a call separate from GetConnector.
        /// </summary>
        void SetContext(NLog.ILogger logger);
    }
}
