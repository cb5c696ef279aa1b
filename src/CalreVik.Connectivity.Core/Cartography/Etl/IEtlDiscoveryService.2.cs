/*
 * Declares the flags that select ETL extraction steps and the contract that ETL connectors follow.
 * A caller sets a steps-history manager, collects the selected elements, then queries projects,
 * treatments, transformations, connections, datasets, schemas, files and parameters. Linking,
 * analysis and context-variable loading are separate calls.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Cartography.Etl
{
    [Flags]
    public enum EtlElementsEnum
    {
        /// <summary>
        /// Selects nothing: CollectData tests only non-zero flags, so None runs no step, even
        /// though HasFlag(None) is true for any value.
        /// </summary>
        None = 0,
        /// <summary>
        /// Combines the nine single-bit members, bits 0 to 8, giving 511 (2^9 - 1).
        /// </summary>
        All = Project | Traitement | Transformation | Connection | Dataset | Database | File | Parameter |Link,
        Project = 1 << 0,
        Traitement = 1 << 1,
        Transformation = 1 << 2,
        Connection = 1 << 3,
        Dataset = 1 << 4,
        Database = 1 << 5,
        File = 1 << 6,
        Parameter = 1 << 7,
        Link = 1 << 8
    }
    public interface IEtlDiscoveryService
    {
        void SetStepHistoryManager(StepsHistoryManager stepHistoryManager);
        void CollectData(
            EtlElementsEnum elements);

        IEnumerable<ProjectElement> GetProjects();

        ProjectElement GetProject(string project);


        IEnumerable<TreatmentElement> GetTraitements(ProjectElement project);

        IEnumerable<TransformationElement> GetTransformations(ProjectElement project,
            IEnumerable<DatasetElement> datasets);

        IEnumerable<ConnectionElement> GetConnections(ProjectElement project);

        IEnumerable<DatasetElement> GetDatasets(ProjectElement project,
            IEnumerable<ConnectionElement> connections);

        IEnumerable<SchemaElement> GetSchemas(ProjectElement project
            , IEnumerable<ConnectionElement> connections);

        IEnumerable<FileElement> GetFiles(ProjectElement project,
            IEnumerable<ConnectionElement> connections);

        IEnumerable<ParameterElement> GetParameters(ProjectElement project,
            IEnumerable<SchemaElement> schemata);

        void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema);
        void AnalyseEntity(IEnumerable<ProjectElement> project);
        void LoadContextVariable(string propertiesPath);
    }
}
