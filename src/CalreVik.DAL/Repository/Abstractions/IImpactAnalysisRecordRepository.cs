/*
 * Repository contract for impact analysis records: shared read and create/update operations,
 * lookup by id, all non-deleted records, and non-deleted records filtered by an
 * ImpactAnalysisCriteria.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IImpactAnalysisRecordRepository : IReadDataRepository<ImpactAnalysisRecord>, ICreateUpdateDataRepository<ImpactAnalysisRecord>
{
    ImpactAnalysisRecord GetById(long id);

    IList<ImpactAnalysisRecord> GetAllNonDeleted();

    IList<ImpactAnalysisRecord> GetNonDeletedByCriteria(ImpactAnalysisCriteria impactAnalysisCriteria);
}
