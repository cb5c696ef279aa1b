/*
 * Field category names; nameof makes each value exactly equal to its own field name.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public class FieldCategoriesKeys
    {
        public const string Simple = nameof(Simple);
        public const string Detailed = nameof(Detailed);
        public const string Internal = nameof(Internal);
    }
}
