/*
 * Declares column-linking steps that take a metadata instance, a link termination and a
 * cartography element. They are paired with a batch analysis over a dictionary of elements to
 * metadata instances against one database element, and a void Prepare keyed by schedule execution
 * id.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

public interface ILinkColumnService
{
    void LaunchCartographyElementsAnalyzeForBddEngine(
        Dictionary<ICartographyElement, MetadataInstance> cartographyElementForAnalyze,
        DatabaseElement databasElementUsedForAnalyzeSql, MappingEngineResult mappingEngineResult);

    void LinkColumnFromSqlalacarteIfExists(MetadataInstance sourceOrTargetMetadataInstance, AssociationLinkTermination linkTermination, ICartographyElement cartographyElement, MappingEngineResult mappingEngineResult);

    /// <summary>
    /// mappingEngineResult defaults to null here, while LinkColumnFromSqlalacarteIfExists requires
    /// it.
    /// </summary>
    void LinkColumnIfExists(MetadataInstance sourceOrTargetMetadataInstance, AssociationLinkTermination linkTermination,
        ICartographyElement cartographyElement, MappingEngineResult mappingEngineResult = null);

    /// <summary>
    /// Returns nothing, so whatever it sets up for the schedule execution id is kept by the
    /// implementing instance.
    /// </summary>
    void Prepare(long scheduleExecutionId);
}
