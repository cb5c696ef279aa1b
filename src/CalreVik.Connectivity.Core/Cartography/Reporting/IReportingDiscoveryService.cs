/*
 * Contract for reporting discovery, reading servers, repositories, documents with their
 * worksheets, data sources, users and semantic layers. Opening and closing the connection are
 * public, so the caller manages the connection around the Get calls.
 */
using CalreVik.Connectivity.Core.Cartography.Tree;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.Core.Cartography.Reporting
{
    public interface IReportingDiscoveryService
    {
        void OpenConnection();
        void CloseConnection();
        SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant);
        IEnumerable<RepositoryElement> GetRepositories();
        RepositoryElement GetRepository(string repositoryName);
        /// <summary>
        /// Documents can be narrowed to one repository by its uid; the parameter is optional.
        /// </summary>
        IEnumerable<DocumentElement> GetDocuments(string repositoryUid = "");
        DocumentElement GetDocument(string documentName);
        /// <summary>
        /// Worksheets are looked up through their document's name.
        /// </summary>
        IEnumerable<WorksheetElement> GetWorksheets(string documentName);
        WorksheetElement GetWorksheet(string documentName, string worksheetName);
        IEnumerable<DatasourceElement> GetDatasources();
        IEnumerable<UserElement> GetUsers();
        ServerElement GetEntryServer();

        /// <summary>
        /// Définit le gestionnaire d'historique des étapes
        /// </summary>
        /// <param name="stepHistoryManager">Gestionnaire d'historique des étapes</param>
        void SetStepHistoryManager(StepsHistoryManager stepHistoryManager);

        RepositoryElement GetEntrySite();

        IConnectionResult TestConnection();
    }
}
