/*
 * Holds one field value hit from an AI search, with ids linking value, field and category, plus
 * optional text and score.
 */
namespace CalreVik.BLL.Core.Entities.AISearch
{
    public class AiSearchFieldValueResult
    {
        public long? MetadataId { get; set; }

        public long FieldValueId { get; set; }

        public long FieldId { get; set; }

        public long FieldCategoryId { get; set; }

        public long? MetadataTypeId { get; set; }

        public string? FullTextComputedValue { get; set; }

        public double? Score { get; set; }

    }
}
