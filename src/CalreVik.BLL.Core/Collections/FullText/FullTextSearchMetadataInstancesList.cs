/*
 * Turns the rows of a full-text search query into search results, one per metadata item.
 * LoadResults first rebuilds the MetadataTypes and DomainIds lists from every row passed in,
 * including rows whose state is later rejected. It then groups the rows by MetadataId and reads
 * the item-level values from the first row of each group. Each row of a group is handed to
 * FullTextSearchMetadataInstanceResult.LoadFields. An item is added to Results only if at least
 * one of its fields survives that step.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Entities.FullTextSearch;

namespace CalreVik.BLL.Core.Collections.FullText
{
    [Serializable()]
    public class FullTextSearchMetadataInstancesList
    {
        readonly IMetadataTypeService _metadataTypeService;
        /// <summary>
        /// this object will be searched inside my Metadatas's full text result value.
        /// </summary>
        public string SearchKey { get; set; }
        public List<long> DomainIds { get; set; }
        public List<FullTextSearchMetadataInstanceResult> Results { get; set; }
        public List<MetadataType> MetadataTypes { get; set; }
        public string SearchContentParameters { get; set; }
        public bool ContentTooSmall { get; set; }
        public FullTextSearchMetadataInstancesList(IMetadataTypeService metadataTypeService)
        {
            _metadataTypeService = metadataTypeService;
            Results = new List<FullTextSearchMetadataInstanceResult>();
            DomainIds = new List<long>();
            MetadataTypes = new List<MetadataType>();
        }
        /// <summary>
        /// Results, MetadataTypes and DomainIds are all replaced on each call, so a second call
        /// does not merge with the first. The rows must carry the columns named below, or the
        /// indexer returns null and reading Ordinal throws. MetadataId and MetadataTypeId are
        /// unboxed with (long), so those cells must hold boxed longs.
        /// </summary>
        public void LoadResults(DataRow[] rows, DataColumnCollection columns, Regex regCheckCaseSensitive, Boolean checkCaseSensitive, long targetLanguageId, List<long> allowedStateIds)
        {
            Results = new List<FullTextSearchMetadataInstanceResult>();
            LoadMetadataTypes(rows, columns);
            LoadDomains(rows, columns);
            // Rows that share a MetadataId become one result. For example, three rows for item 5,
            // each with a different FieldValueId, give one result with up to three fields.
            foreach (var metadataRowGroup in rows.GroupBy(r => (r.ItemArray[columns["MetadataId"].Ordinal])))
            {
                var workflowId = ConvertToLongNullable("WorkflowId", columns, metadataRowGroup);
                var stateId = ConvertToLongNullable("StateId", columns, metadataRowGroup);
                var domainId = ConvertToLongNullable("DomainId", columns, metadataRowGroup);
                // A row with no state is always kept. Otherwise its StateId must appear in
                // allowedStateIds.
                if (stateId == null || allowedStateIds.Contains((long)stateId))
                {
                    var newResult = new FullTextSearchMetadataInstanceResult
                    {
                        MetadataId = (long)metadataRowGroup.Key,
                        MainLabel = metadataRowGroup.Select(r => (r.ItemArray[columns["MetadataName"].Ordinal])).FirstOrDefault().ToString(),
                        MetadataTypeId = (long)metadataRowGroup.Select(r => (r.ItemArray[columns["MetadataTypeId"].Ordinal])).FirstOrDefault(),
                        PictureKey = metadataRowGroup.Select(r => (r.ItemArray[columns["PictureKey"].Ordinal])).FirstOrDefault().ToString(),
                        WorkflowName = metadataRowGroup.Select(r => (r.ItemArray[columns["WorkflowInternalName"].Ordinal])).FirstOrDefault().ToString(),
                        StateName = metadataRowGroup.Select(r => (r.ItemArray[columns["StateInternalName"].Ordinal])).FirstOrDefault().ToString(),
                        StateId = stateId,
                        WorkflowId = workflowId,
                        DomainId = domainId
                    };
                    foreach (var fieldDataRow in metadataRowGroup.ToList())
                    {
                        newResult.LoadFields(fieldDataRow, columns, regCheckCaseSensitive, checkCaseSensitive, targetLanguageId);
                    }
                    // When the case-sensitive regex rejects every row of an item, FieldsResult
                    // stays empty and the item is dropped.
                    if (newResult.FieldsResult.Any())
                    {
                        Results.Add(newResult);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the key column from the first row of the group only. A DBNull cell gives empty
        /// text and so null. Text that is not a number makes long.Parse throw a FormatException.
        /// </summary>
        private long? ConvertToLongNullable(string key, DataColumnCollection columns, IGrouping<object, DataRow> row)
        {
            long? value = null;
            var strValue = row.Select(r => (r.ItemArray[columns[key].Ordinal])).FirstOrDefault().ToString();
            if (!String.IsNullOrEmpty(strValue))
            {
                value = long.Parse(strValue);
            }
            return value;
        }

        /// <summary>
        /// Adds one entry for each distinct MetadataTypeId found in the rows. Keys that do not
        /// parse as a long are skipped, and so are ids for which the service returns null.
        /// </summary>
        private void LoadMetadataTypes(DataRow[] rows, DataColumnCollection columns)
        {
            MetadataTypes = new List<MetadataType>();
            foreach (var metadataTypeRow in rows.GroupBy(r => (r.ItemArray[columns["MetadataTypeId"].Ordinal])))
            {
                long metadataTypeId;
                if (long.TryParse(metadataTypeRow.Key.ToString(), out metadataTypeId))
                {
                    var metadataType = _metadataTypeService.GetById(metadataTypeId, true);
                    if (metadataType != null) {
                        MetadataTypes.Add(metadataType);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the distinct DomainId values found in the rows. A DBNull key has empty text,
        /// fails TryParse and is left out.
        /// </summary>
        private void LoadDomains(DataRow[] rows, DataColumnCollection columns)
        {
            DomainIds = new List<long>();
            foreach (var domainIdRow in rows.GroupBy(r => (r.ItemArray[columns["DomainId"].Ordinal])))
            {
                long domainId;
                if (long.TryParse(domainIdRow.Key.ToString(), out domainId))
                {
                    DomainIds.Add(domainId);
                }
            }
        }
    }
}
