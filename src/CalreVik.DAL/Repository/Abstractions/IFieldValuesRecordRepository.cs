/*
 * Repository contract for field value records. It adds the deletable-entity read interface and
 * non-deleted queries keyed by lists of field ids, optionally narrowed by one string value, plus a
 * per-domain query.
 */
using System;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFieldValuesRecordRepository : IReadDataRepository<FieldValuesRecord>, ICreateUpdateDataRepository<FieldValuesRecord>, IReadDeletableEntityRepository<FieldValuesRecord>
{
    FieldValuesRecord GetById(long id);

    IList<FieldValuesRecord> GetNonDeletedByFieldIdsAndValue(List<long> fieldIds, string value);

    IList<FieldValuesRecord> GetNonDeletedByFieldIds(List<long> fieldIds);

    /// <summary>
    /// Returns only distinct value strings, not records.
    /// </summary>
    IList<string> GetNonDeletedDistinctValuesByFieldIds(List<long> fieldIds);

    IList<FieldValuesRecord> GetAllNonDeletedDomainFieldValueOptimized(long domainId);

    /// <summary>
    /// Unlike the queries above, it takes a single field id, a list of metadata ids and a DateTime
    /// cutoff.
    /// </summary>
    IList<FieldValuesRecord> GetNonDeletedBeForeDateTimeByFieldIdAndValue(long fieldId, List<long> metadataIds, DateTime nonDeletedBeforeDate);
}
