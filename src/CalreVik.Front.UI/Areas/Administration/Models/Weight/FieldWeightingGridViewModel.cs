/*
 * Flat grid row for field weighting, with identifiers and labels for metadata type category,
 * metadata type, field category and field, plus the weight's record identifier, enum value, enum
 * identifier and name; nothing here fills or links them.
 */
using CalreVik.Contracts.Constants.Weights;

namespace CalreVik.Front.UI.Areas.Administration.Models.Weight
{
    public class FieldWeightingGridViewModel
    {
        public long MetadataTypeCategoryId { get; set; }
        public string MetadataTypeCategoryLabel { get; set; }
        public long MetadataTypeId { get; set; }
        public string MetadataTypeLabel { get; set; }
        public long FieldCategoryId { get; set; }
        public string FieldCategoryLabel { get; set; }
        public long FieldId { get; set; }
        public string FieldLabel { get; set; }
        public long WeightId { get; set; }
        public WeightEnum Weight { get; set; }
        public long WeightEnumId { get; set; }
        public string WeightName { get; set; }
    }
}
