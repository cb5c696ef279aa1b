/*
 * Holds one metadata item found by a full-text search, together with the field values that
 * matched. LoadFields is called once for each query row belonging to the item. It drops rows that
 * fail the optional case-sensitive regex and keeps only one entry per FieldValueId.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    [Serializable()]
    public class FullTextSearchMetadataInstanceResult
    {
        public string PictureKey { get; set; }
        public long MetadataId { get; set; }
        public string MainLabel { get; set; }
        public long MetadataTypeId { get; set; }
        public long? WorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public long? StateId { get; set; }
        public string StateName { get; set; }
        public long? DomainId { get; set; }
        public bool IsSuggestionResult { get; set; }
        public List<FullTextSearchMetadataInstanceFieldResult> FieldsResult { get; set; }
        public FullTextSearchMetadataInstanceResult()
        {
            FieldsResult = new List<FullTextSearchMetadataInstanceFieldResult>();
        }

        /// <summary>
        /// FieldValueId is unboxed with (long) before the regex check runs, so a cell that is not a
        /// long throws even for a row that would be skipped. FieldId and FieldCategoryId are read
        /// the same way.
        /// </summary>
        public void LoadFields(DataRow row, DataColumnCollection columns, Regex regCheckCaseSensitive, Boolean checkCaseSensitive, long targetLanguageId)
        {
            var fieldFullTextComputedValue = row.ItemArray[columns["FullTextComputedValue"].Ordinal].ToString();
            var fieldValueId = (long)row.ItemArray[columns["FieldValueId"].Ordinal];
            long? fieldLanguageId = null;
            long parsedLanguageId;
            // A missing or non-numeric language id leaves the language null instead of throwing.
            if (long.TryParse(row.ItemArray[columns["languageId"].Ordinal].ToString(), out parsedLanguageId))
            {
                fieldLanguageId = parsedLanguageId;
            }
            // The regex is tested only when checkCaseSensitive is true. A non-matching row adds
            // nothing and is not reported.
            if (checkCaseSensitive && !regCheckCaseSensitive.IsMatch(fieldFullTextComputedValue))
            {
                return;
            }
            var newFieldResult = new FullTextSearchMetadataInstanceFieldResult()
            {
                FieldValueId = fieldValueId,
                FieldId = (long)row.ItemArray[columns["FieldId"].Ordinal],
                FieldCategoryId = (long)row.ItemArray[columns["FieldCategoryId"].Ordinal],
                FieldInternalName = row.ItemArray[columns["InternalName"].Ordinal].ToString(),
                FullTextComputedValue = fieldFullTextComputedValue,
                LanguageId = fieldLanguageId
            };
            // If two rows share a FieldValueId, the first one kept wins. For example, the same
            // value repeated in two rows adds a single field.
            if (!FieldsResult.Any(f => f.FieldValueId == newFieldResult.FieldValueId))
            {
                FieldsResult.Add(newFieldResult);
            }
        }
    }
}
