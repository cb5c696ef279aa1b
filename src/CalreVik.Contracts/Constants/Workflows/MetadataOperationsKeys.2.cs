/*
 * The three metadata operations; "Delete" equals ActionCategoriesKey.Delete as a string.
 */
namespace CalreVik.Contracts.Constants.Workflows
{
    public static class MetadataOperationsKeys
    {
        public const string Create = "Create";
        public const string Update = "Update";
        public const string Delete = "Delete";
    }
}
