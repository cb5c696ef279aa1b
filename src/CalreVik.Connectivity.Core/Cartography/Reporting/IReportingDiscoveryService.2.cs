/*
 * Declares the contract for reporting-tool discovery. Callers open the connection, query the entry
 * server or site, repositories, documents and their worksheets, semantic layers, data sources and
 * users, then close it. Unlike the database and ETL contracts, opening and closing the connection
 * are exposed to callers, and there is no CollectData.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Cartography.Reporting
{
    public interface IReportingDiscoveryService
    {
        void OpenConnection();
        void CloseConnection();

        SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant);

        IEnumerable<RepositoryElement> GetRepositories();

        RepositoryElement GetRepository(string repositoryName);

        IEnumerable<DocumentElement> GetDocuments(string repositoryUid = "");

        DocumentElement GetDocument(string documentName);

        IEnumerable<WorksheetElement> GetWorksheets(string documentName);

        WorksheetElement GetWorksheet(string documentName, string worksheetName);

        IEnumerable<DatasourceElement> GetDatasources();

        IEnumerable<UserElement> GetUsers();

        ServerElement GetEntryServer();
        void SetStepHistoryManager(StepsHistoryManager stepHistoryManager);

        RepositoryElement GetEntrySite();
    }
}
