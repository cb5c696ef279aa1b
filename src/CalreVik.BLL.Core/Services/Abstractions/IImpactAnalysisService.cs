/*
 * Declares the impact analysis instance service. It combines the generic read and save contracts
 * with criteria queries, lookups by id list or metadata id, and physical deletion.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.DAL.Criteria;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IImpactAnalysisService : IDataReadService<ImpactAnalysisInstance>,
    IDataSaveService<ImpactAnalysisInstance>
{
    IList<ImpactAnalysisInstance> GetAllFor(ImpactAnalysisCriteria impactAnalysisCriteria);
    /// <summary>
    /// Takes an explicit id list and returns a concrete List, unlike the IList lookups beside it.
    /// </summary>
    List<ImpactAnalysisInstance> GetByIdsFromDataBase(List<long> impactAnalysisIds);
    /// <summary>
    /// allowNonExisting defaults to true.
    /// </summary>
    IList<ImpactAnalysisInstance> GetByMetadataId(long metadataId, bool allowNonExisting = true);
    void DeletePhysical(ImpactAnalysisInstance impactAnalysisInstance);
    void DeleteListPhysical(IList<ImpactAnalysisInstance> impactAnalysisInstances);
}
