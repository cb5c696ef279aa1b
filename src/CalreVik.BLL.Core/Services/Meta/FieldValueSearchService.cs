/*
 * Serves read-only lookups of field values: each public method hands its filter to the injected
 * repository, either through a named repository query or an inline predicate, and turns the
 * returned data-layer records into FieldValue business objects with the injected mapper. The
 * repository and mapper are the only state; both are set once in the constructor and shared by
 * every call. GetDistinctValuesForFields is the one query that returns plain strings without
 * mapping.
 */
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Services.Meta
{
    /// <summary>
    /// Read-only lookups of field values; each query maps repository records to business objects.
    /// </summary>
    public class FieldValueSearchService : IFieldValueSearchService
    {
        private readonly IFieldValuesRecordRepository _fieldValuesRecordRepository;
        private readonly FieldValuesRecordDALToBLLMapper _mapper;

        /// <summary>
        /// Neither dependency is checked here, so a null argument only surfaces as a
        /// NullReferenceException on the first query that uses it.
        /// </summary>
        public FieldValueSearchService(IFieldValuesRecordRepository fieldValuesRecordRepository, FieldValuesRecordDALToBLLMapper fieldValuesRecordDALToBLLMapper)
        {
            _fieldValuesRecordRepository = fieldValuesRecordRepository;
            _mapper = fieldValuesRecordDALToBLLMapper;
        }

        public List<FieldValue> GetAllForFieldsAndValue(List<long> fieldIds, string value)
        {
            var fieldValueRecords = _fieldValuesRecordRepository.GetNonDeletedByFieldIdsAndValue(fieldIds, value);
            return _mapper.MapList(fieldValueRecords);
        }

        public IList<FieldValue> GetAllNonDeletedDomainFieldValueOptimized(long domainId)
        {
            var fieldValueRecords = _fieldValuesRecordRepository.GetAllNonDeletedDomainFieldValueOptimized(domainId);
            return _mapper.MapList(fieldValueRecords);
        }

        public IList<FieldValue> GetAllNonDeletedBeforeDateDomainFieldValue(long fieldDomainId, List<long> metadataIds, DateTime nonDeletedBeforeDate)
        {
            var fieldValueRecords = _fieldValuesRecordRepository.GetNonDeletedBeForeDateTimeByFieldIdAndValue(fieldDomainId, metadataIds, nonDeletedBeforeDate);
            return _mapper.MapList(fieldValueRecords);
        }

        /// <summary>
        /// Chunks only metadataIds; fieldIds is sent whole with every chunk, so its length still
        /// counts toward each query's parameter total.
        /// </summary>
        public List<FieldValue> GetAllNonDeletedForMetadataIdsAndFieldIds(List<long> metadataIds, List<long> fieldIds)
        {
            // Collects the records from every chunk; they are appended in chunk order and are not
            // deduplicated here.
            var fieldValueRecords = new List<FieldValuesRecord>();

            // we need to iterate because of sql max number of parameters...
            foreach (var ids in metadataIds.SplitList(SettingConsts.MaximumElementsForCriteria))
            {
                // The null check comes before MetadataId.Value so records without metadata are
                // excluded instead of failing; a record counts as live only when both DeleteTime
                // and DeleteUserId are null.
                fieldValueRecords.AddRange(_fieldValuesRecordRepository.GetList(fv =>
                    fv.MetadataId != null &&
                    ids.Contains(fv.MetadataId.Value) &&
                    fieldIds.Contains(fv.FieldId) &&
                    fv.DeleteTime == null &&
                    fv.DeleteUserId == null));
            }

            return _mapper.MapList(fieldValueRecords);
        }

        /// <summary>
        /// Unlike the chunked query above, deletion here is judged by DeleteTime alone, and the
        /// data type is matched by exact InternalName strings, so a type with any other internal
        /// name is never picked for adding.
        /// </summary>
        public List<FieldValue> GetAllValueToIndex()
        {
            // Picks values whose index state must change: unindexed live text values of
            // AI-searchable metadata types to add, and indexed values that were deleted or whose
            // metadata type left AI search to remove.
            var fieldValueRecords = _fieldValuesRecordRepository.GetList(fv =>
                        fv.MetadataId != null && // Field value are attached to Metadata
                        (
                            (!fv.IsIndexed && fv.DeleteTime == null && !string.IsNullOrEmpty(fv.FullTextComputedValue)
                                                                && fv.Fields.MetadataTypes.UsedForAiSearch
                                                                && (fv.Fields.DataTypes.InternalName == "String" ||
                                                                    fv.Fields.DataTypes.InternalName ==
                                                                    "MultilineText" ||
                                                                    fv.Fields.DataTypes.InternalName ==
                                                                    "RichMultilineText" ||
                                                                    fv.Fields.DataTypes.InternalName ==
                                                                    "FileAttachment")) || // Not indexed value, with correct format, etc..
                            (fv.IsIndexed && (fv.DeleteTime != null || !fv.Fields.MetadataTypes.UsedForAiSearch)) // Indexed value, with metadata to delete or fields to delete
                        ), new PaginationCriteria(null, 1000));
            // The PaginationCriteria passed above bounds this query, so one call may not return
            // every record that matches.
            return _mapper.MapList(fieldValueRecords);
        }

        /// <summary>
        /// Returns raw strings rather than mapped FieldValue objects, since only the distinct text
        /// is needed.
        /// </summary>
        public List<string> GetDistinctValuesForFields(List<long> fieldIds)
        {
            // Deduplication and the deleted-value filter happen in the repository.
            return _fieldValuesRecordRepository.GetNonDeletedDistinctValuesByFieldIds(fieldIds).ToList();
        }



        public List<FieldValue> GetFieldValuesForFields(List<long> fieldIds)
        {
            // ToList materialises the repository result before it is handed to the mapper's list
            // method.
            var fieldValueRecords = _fieldValuesRecordRepository.GetNonDeletedByFieldIds(fieldIds).ToList();
            return _mapper.MapList(fieldValueRecords);
        }
    }
}
