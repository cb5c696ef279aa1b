/*
 * Implements the reporting discovery contract for SAP BI documents by delegating to an
 * InfostoreProvider. OpenConnection, CloseConnection and TestConnection map to the provider's
 * Connect, Disconnect and IsConnected. The repository and document lookups map to its
 * GetDocumentsRepository, GetDocument and GetDocuments. The constructor copies the provider's
 * login, password, server, port and authentication values into public properties, which no other
 * member here reads. Lookups read through the provider's session, so callers open the connection
 * first, as the connector in this project does.
 */
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using NLog;
using CalreVik.Connectivity.SAPBI;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.SAPBIDocument
{
    public class SAPBIDocumentDiscoveryService : ReportingDiscoveryServiceBase
    {
        private readonly InfostoreProvider _infostoreProvider = new InfostoreProvider();

        /// <summary>
        /// Replaces the field's initial instance with the injected provider, so every call below
        /// goes to the caller's provider. A null provider is stored first and then throws
        /// NullReferenceException when Login is read.
        /// </summary>
        public SAPBIDocumentDiscoveryService(InfostoreProvider infostoreProvider, ILogger logger, ISqlParserService sqlParserService) : base(logger, sqlParserService)
        {
            _infostoreProvider = infostoreProvider;
            Login = infostoreProvider.Login;
            Password = infostoreProvider.Password;
            ServerName = infostoreProvider.ServerName;
            PortRestFull = infostoreProvider.PortRestFull;
            Authentication = infostoreProvider.Authentication;
        }

        #region "Properties"

        /// <summary>
        /// Setting these properties later does not change the provider's own values, because each
        /// property holds a separate string reference.
        /// </summary>
        public string Login { get; set; }

        public string Password { get; set; }

        public string ServerName { get; set; }

        public string PortRestFull { get; set; }

        public string Authentication { get; set; }

        /// <summary>
        /// Update logger
        /// </summary>
        /// <param name="logger">Logger</param>
        public void UpdateLogger(ILogger logger)
        {
            // Only the provider's logger changes. The logger given to the base constructor stays
            // as it was.
            _infostoreProvider.Logger = logger;
        }


        #endregion

        public override RepositoryElement GetRepository(string uid)
        {
            // uid selects which documents repository the provider builds. GetRepositories calls
            // the same method with an empty string.
            return _infostoreProvider.GetDocumentsRepository(uid);
        }

        /// <summary>
        /// GetDatasource
        /// </summary>
        /// <returns>DataSource</returns>
        public override IEnumerable<DatasourceElement> GetDatasources()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get document
        /// </summary>
        /// <param name="documentName">documentName</param>
        /// <returns>One document</returns>
        public override DocumentElement GetDocument(string documentName)
        {
            return _infostoreProvider.GetDocument(documentName);
        }

        /// <summary>
        /// Get list of documents
        /// </summary>
        /// <returns>List of documents</returns>
        public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
        {
            // repositoryUid is null when omitted and is passed on unchanged with the flag true.
            // How either value is interpreted is up to the provider.
            return _infostoreProvider.GetDocuments(repositoryUid, true);
        }

        /// <summary>
        /// Get Entry Server
        /// </summary>
        /// <returns>Entry Server</returns>
        public override ServerElement GetEntryServer()
        {
            throw new NotImplementedException();
        }

        public override RepositoryElement GetEntrySite()
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            // Wraps the single repository from GetDocumentsRepository("") in a one-element list.
            // Callers enumerating repositories therefore always get exactly one entry, or one null
            // entry if the provider returns null.
            return new List<RepositoryElement>() { _infostoreProvider.GetDocumentsRepository("") };
        }

        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GetUsers
        /// </summary>
        /// <returns>List of users</returns>
        public override IEnumerable<UserElement> GetUsers()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get worksheet
        /// </summary>
        /// <param name="documentName">documentName</param>
        /// <param name="worksheetName">worksheetName</param>
        /// <returns>WorksheetElement</returns>
        public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get worksheets
        /// </summary>
        /// <param name="documentName">documentName</param>
        /// <returns>List of worksheets</returns>
        public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// CallConnect
        /// </summary>
        public override void OpenConnection()
        {
            // TestConnection reuses this method, so connection setup lives in one place.
            _infostoreProvider.Connect();
        }

        /// <summary>
        /// CallDisconnect
        /// </summary>
        public override void CloseConnection()
        {
            _infostoreProvider.Disconnect();
        }

        public override IConnectionResult TestConnection()
        {
            // IsConnectionOk is set only on confirmed success. Otherwise it keeps whatever value a
            // new ConnectionResult starts with.
            ConnectionResult result = new ConnectionResult();
            try
            {
                // A connect call that returns without throwing still does not count as success
                // unless IsConnected confirms it.
                OpenConnection();

                if (_infostoreProvider.IsConnected())
                {
                    result.IsConnectionOk = true;
                }

            }
            catch (Exception ex)
            {
                // Exceptions become a message keyed LoggingConnectivityError carrying the
                // exception text instead of propagating. As a result, the connector's catch around
                // TestConnection does not see connect failures.
                result.ReturnMessages.Add(new GlobalConnectivityMessage()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return result;
        }
    }
}
