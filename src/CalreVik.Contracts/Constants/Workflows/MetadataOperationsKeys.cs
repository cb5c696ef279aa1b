/*
 * Three operation keys whose values equal their names: Create, Update, Delete.
 */
namespace CalreVik.Contracts.Constants.Workflows;

public static class MetadataOperationsKeys
{
    public const string Create = nameof(Create);
    public const string Update = nameof(Update);
    public const string Delete = nameof(Delete);
}
