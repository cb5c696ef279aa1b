/*
 * Declares a reporting discovery service for Data Lake Gen2, derived from
 * ReportingDiscoveryServiceBase. It holds the same DataLakeGen2ConnectionProvider type that the
 * database-side discovery service uses. The constructor passes the logger and an optional SQL
 * parser service to the base class and keeps the provider for the overrides. The connector in this
 * module casts its discovery service to DataLakeGen2DiscoveryService, not to this class.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using NLog;

namespace CalreVik.Connectivity.DataLakeGen2
{
    public class DataLaeGen2DiscoveryService : ReportingDiscoveryServiceBase
    {

        /// <summary>
        /// Supplies the account, the credentials and the service client; only the constructor
        /// assigns it.
        /// </summary>
        private DataLakeGen2ConnectionProvider _provider;

        /// <summary>
        /// sqlParserService defaults to null, so callers that need no SQL parsing can leave it out;
        /// whatever value arrives, null included, goes unchanged to the base constructor.
        /// </summary>
        public DataLaeGen2DiscoveryService(DataLakeGen2ConnectionProvider provider, ILogger logger, ISqlParserService sqlParserService = null) : base(logger, sqlParserService)
        {
            _provider = provider;
        }

        public override void CloseConnection()
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DatasourceElement> GetDatasources()
        {
            throw new NotImplementedException();
        }

        public override DocumentElement GetDocument(string documentName)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
        {
            throw new NotImplementedException();
        }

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
            throw new NotImplementedException();
        }

        public override RepositoryElement GetRepository(string repositoryName)
        {
            throw new NotImplementedException();
        }

        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<UserElement> GetUsers()
        {
            throw new NotImplementedException();
        }

        public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
        {
            throw new NotImplementedException();
        }

        public override void OpenConnection()
        {
            throw new NotImplementedException();
        }

        public override IConnectionResult TestConnection()
        {
            throw new NotImplementedException();
        }
    }
}
