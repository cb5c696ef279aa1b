/*
 * Repository contract for association records. It adds the deletable-entity read interface and
 * queries for non-deleted associations: all of them, by association criteria, and by workflow
 * criteria.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Types.SpecializedTypes;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssociationsRecordRepository : IReadDataRepository<AssociationsRecord>, ICreateUpdateDataRepository<AssociationsRecord>, IReadDeletableEntityRepository<AssociationsRecord>
{
    AssociationsRecord GetById(long id);

    IList<AssociationsRecord> GetAllNonDeletedOptimized();

    IList<AssociationsRecord> GetNonDeletedByCriteria(AssociationCriteria associationCriteria);

    IList<AssociationsRecord> GetNonDeletedByWorkflowCriteria(AssociationWorkflowCriteria associationWorkflowCriteria);

    /// <summary>
    /// Returns BuisnessReportAssociationRecord from the specialized types namespace instead of
    /// AssociationsRecord, so callers receive a report-specific shape.
    /// </summary>
    IList<BuisnessReportAssociationRecord> GetAllAssociationRecordsForBuisnessReport();

    /// <summary>
    /// Takes the same AssociationCriteria as GetNonDeletedByCriteria; per its name, field values
    /// are left out of the results.
    /// </summary>
    IList<AssociationsRecord> GetNonDeletedByCriteriaWithoutFieldValues(AssociationCriteria associationCriteria);
}
