using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using CalreVik.Framework.Helpers;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Repository;

/// <summary>
/// FieldValuesRecord EF repository.
/// </summary>
public class FieldValuesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, FieldValuesRecord>(contextProvider),
        IFieldValuesRecordRepository
{
    /// <summary>
    /// Get FieldValuesRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>FieldValuesRecord or null if it not exists.</returns>
    public FieldValuesRecord GetById(long id) => GetFirst(e => e.FieldValueId == id);

    /// <summary>
    /// Get all FieldValues List.
    /// </summary>
    /// <returns>FieldValuesRecord List.</returns>
    public IList<FieldValuesRecord> GetAllNonDeleted() => base.GetAllNonDeleted<FieldValuesRecord>();

    /// <summary>
    /// Gets all non deleted FieldValues List by FieldIds and value.
    /// </summary>
    /// <returns>FieldValuesRecord List.</returns>
    public IList<FieldValuesRecord> GetNonDeletedByFieldIdsAndValue(List<long> fieldIds, string value) =>
        GetList(e => fieldIds.Contains(e.FieldId) && value == e.Value && e.DeleteTime == null && e.DeleteUserId == null, null);
    
    /// <summary>
    /// Gets all non deleted FieldValues List by FieldIds with a non empty value.
    /// </summary>
    /// <param name="fieldIds">Field ids.</param>
    /// <returns>FieldValuesRecord List.</returns>
    public IList<FieldValuesRecord> GetNonDeletedByFieldIds(List<long> fieldIds) =>
        GetList(e => fieldIds.Contains(e.FieldId) && e.DeleteTime == null && e.DeleteUserId == null 
            && !string.IsNullOrEmpty(e.Value), null);
    
    /// <summary>
    /// Gets all non deleted distinct values by field ids.
    /// </summary>
    /// <param name="fieldIds">Field ids.</param>
    /// <returns>Values.</returns>
    public IList<string> GetNonDeletedDistinctValuesByFieldIds(List<long> fieldIds)
    {
        // With a null or empty id list, return at once and skip the database round trip.
        if (fieldIds == null || fieldIds.Count == 0)
        {
            return new List<string>(); 
        }

        using var dbContext = GetPreparedContext();
        // Only the values are projected, and Distinct runs in the database, so duplicate values
        // across fields come back once.
        var query = dbContext.FieldValues
            .Where(e => fieldIds.Contains(e.FieldId) && e.DeleteTime == null && e.DeleteUserId == null 
                && !string.IsNullOrEmpty(e.Value))
            .Select(e => e.Value)
            .Distinct()
            .AsQueryable();
        
        TraceQuery(query);

        return query.ToList();
    }

    /// <summary>
    /// Gets the non deleted by date time based on input field ID and metadata ids.
    /// </summary>
    /// <param name="fieldId">Field Id.</param>
    /// <param name="metadataIds">Metadata ids.</param>
    /// <param name="nonDeletedBeforeDate">Not Deleted Before Date.</param>
    /// <returns>Columns values.</returns>
    public IList<FieldValuesRecord> GetNonDeletedBeForeDateTimeByFieldIdAndValue(long fieldId,
        List<long> metadataIds, DateTime nonDeletedBeforeDate)
    {
        var results = new List<FieldValuesRecord>();
        // Each batch of at most 2000 metadata ids becomes its own query, and at most two batches
        // run at once, so the ids in one IN list stay bounded. For example, 4500 ids run as three
        // queries of 2000, 2000 and 500.
        Parallel.ForEach(metadataIds.SplitList(2000), new ParallelOptions { MaxDegreeOfParallelism = 2 }, ids =>
        {
            // A row counts if it is not deleted now, or if it was deleted after
            // nonDeletedBeforeDate. This keeps the values that were still live at that moment.
            var batch = GetList(e =>
                e.FieldId == fieldId && e.MetadataId != null && ids.Contains(e.MetadataId.Value)
                                     && ((e.DeleteTime == null && e.DeleteUserId == null) ||
                                         (e.DeleteTime > nonDeletedBeforeDate)), null);
            // Batches finish on different threads and List is not thread safe, so appends must be
            // serialised. The order of the results follows batch completion, not the order of the
            // input ids.
            lock (results)
            {
                results.AddRange(batch);
            }
        });
        return results;
    }
    
    /// <summary>
    /// Get all non deleted FieldValues of the domain field with the given domain id.
    /// </summary>
    /// <param name="domainId">Domain id.</param>
    /// <returns>FieldValuesRecord List.</returns>
    public IList<FieldValuesRecord> GetAllNonDeletedDomainFieldValueOptimized(long domainId)
    {
        using var dbContext = GetPreparedContext();
        // The domain id is matched as text because field values are stored as strings. For
        // example, domainId 42 matches Value "42" but not "042".
        var query = dbContext.FieldValues.Where(e => e.Fields.InternalName == "DomainId" && e.Value == domainId.ToString() 
            && e.DeleteUserId == null && e.DeleteTime == null).AsQueryable();
        
        TraceQuery(query);

        return query.ToList();
    }
}
