/*
 * Declares read-only queries that return FieldValue rows, filtered by field ids, metadata ids,
 * domain, a search value or a cut-off date. Another query returns the distinct values held by a
 * set of fields.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Services.Meta;
public interface IFieldValueSearchService
{
    List<FieldValue> GetAllForFieldsAndValue(List<long> fieldIds, string value);
    IList<FieldValue> GetAllNonDeletedDomainFieldValueOptimized(long domainId);
    IList<FieldValue> GetAllNonDeletedBeforeDateDomainFieldValue(long fieldDomainId, List<long> metadataIds, DateTime nonDeletedBeforeDate);
    List<FieldValue> GetAllNonDeletedForMetadataIdsAndFieldIds(List<long> metadataIds, List<long> fieldIds);
    List<FieldValue> GetAllValueToIndex();
    /// <summary>
    /// The element type is a nullable string, so the distinct values can include null.
    /// </summary>
    List<string?> GetDistinctValuesForFields(List<long> fieldIds);
    List<FieldValue> GetFieldValuesForFields(List<long> fieldIds);
}
