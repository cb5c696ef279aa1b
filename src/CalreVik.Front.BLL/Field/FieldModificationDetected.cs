/*
 * Holds one flag for each field property, which is set when that property differs between two
 * versions of a field.
 */
namespace CalreVik.Front.BLL.Field
{
    public class FieldModificationDetected
    {
        public bool CategoryHasChanged { get; set; }
        public bool MandatoryHasChanged { get; set; }
        public bool LabelHasChanged { get; set; }
        public bool DescriptionHasChanged { get; set; }
        public bool TranslatabilityHasChanged { get; set; }
        public bool IsPartOfCompositeKeyHasChanged { get; set; }
    }
}
