/*
 * Two metadata family names; nameof makes each value equal to its field name.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public class MetadataFamiliesKeys
    {
        public const string Technical = nameof(Technical);
        public const string Functional = nameof(Functional);
    }
}
