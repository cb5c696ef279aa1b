/*
 * Holds one field value hit in a full-text search result, with its field and category ids, field
 * name, optional language and computed full-text value.
 */
using System;

namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    [Serializable]
    public class FullTextSearchMetadataInstanceFieldResult
    {
        public long FieldValueId { get; set; }
        public long FieldId { get; set; }
        public long FieldCategoryId { get; set; }
        public string FieldInternalName { get; set; }
        /// <summary>
        /// Nullable, so a hit can carry no language.
        /// </summary>
        public long? LanguageId { get; set; }
        public string FullTextComputedValue { get; set; }
    }
}
