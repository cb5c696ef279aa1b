/*
 * Declares the ETL discovery contract and the flags that choose what CollectData gathers. Each
 * primary flag is one bit, so callers combine them with | and implementations test them with
 * HasFlag. The Get methods take earlier results as inputs: connections feed datasets, schemas and
 * files, datasets feed transformations, and schemata feed parameters. So connections are read
 * first, and LinkBetweenEntity runs once projects and schemata exist.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.Core.Cartography.Etl
{
    [Flags]
    public enum EtlElementsEnum
    {
        /// <summary>
        /// Zero, so HasFlag(None) is true for any value; test specific bits instead.
        /// </summary>
        None = 0b_0000_0000,
        /// <summary>
        /// Covers the 18 single-bit values, bits 0 through 17, giving 262143. It includes
        /// WithoutProperty, so an All request also sets that bit.
        /// </summary>
        All = Project | Traitement | Transformation | Connection | Dataset | Database | File | Parameter | Link
            | Datastore | Job | Action | Folders | Modeles | Mappings | Filters | TypeProject | WithoutProperty,
        Project = 0b_0000_0001,
        Traitement = 0b_0000_0010,
        Transformation = 0b_0000_0100,
        Connection = 0b_0000_1000,
        Dataset = 0b_0001_0000,
        Database = 0b_0010_0000,
        File = 0b_0100_0000,
        Parameter = 0b_1000_0000,
        Link = 0b_1_0000_0000,
        Datastore = 0b_10_0000_0000,
        Job = 0b_100_0000_0000,
        Action = 0b_1000_0000_0000,
        Folders = 0b_1_0000_0000_0000,
        Modeles = 0b_10_0000_0000_0000,
        Mappings = 0b_100_0000_0000_0000,
        Filters = 0b_1000_0000_0000_0000,
        TypeProject = 0b_1_0000_0000_0000_0000,
        WithoutProperty = 0b_10_0000_0000_0000_0000,

        // The elements above under the names the connectors use.
        ALL = All,
        /// <summary>
        /// Each alias has its target's value, so testing Schema is the same as testing Database.
        /// </summary>
        Projects = Project,
        Traitements = Traitement,
        Transformations = Transformation,
        Datasets = Dataset,
        Schema = Database,
        Datastores = Datastore,
        JobElement = Job
    }

    public interface IEtlDiscoveryService
    {
        IConnectionResult TestConnection();
        /// <summary>
        /// Définit le gestionnaire d'historique des étapes
        /// </summary>
        /// <param name="stepHistoryManager">Gestionnaire d'historique des étapes</param>
        void SetStepHistoryManager(StepsHistoryManager stepHistoryManager);
        void CollectData(EtlElementsEnum elements);
        IEnumerable<ProjectElement> GetProjects();
        ProjectElement GetProject(string project);
        IEnumerable<TreatmentElement> GetTraitements(ProjectElement project);
        /// <summary>
        /// Takes the datasets already read by GetDatasets, which in turn needs the connections from
        /// GetConnections.
        /// </summary>
        IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets);
        IEnumerable<ConnectionElement> GetConnections(ProjectElement project);
        IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections);
        IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections);
        IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections);
        IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata);
        void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema);
        void AnalyseEntity(IEnumerable<ProjectElement> project);

        void LoadContextVariable(string propertiesPath);
    }
}
