/*
 * Declares MapAndSave, which takes a cartography result, a nullable execution id, a cancellation
 * token, a nullable user id and a technology key, and returns a MappingEngineResult. It also
 * declares a settable list of database names and a composite key computation.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Connectivity.Models.Cartography.Result;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

public interface IMappingEngineService
{
    List<string> DatabaseNeededForSchedule { get; set; }

    MappingEngineResult MapAndSave(
        ICartographyResult cartographyResult,
        long? scheduleExecutionId,
        CancellationToken cancellationToken,
        long? triggerUserId,
        string scheduleTechnologyKey);

    /// <summary>
    /// instanceElements defaults to null, so a key can be computed from the field values alone.
    /// </summary>
    string ComputeCompositeKey(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement> instanceElements = null);
}
