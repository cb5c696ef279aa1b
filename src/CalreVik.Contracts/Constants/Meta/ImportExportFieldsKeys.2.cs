/*
 * Holds one key whose value adds a MetadataImport_ prefix to DomainName.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public static class ImportExportFieldsKeys
    {
        public const string MetadataImportDomainName = "MetadataImport_DomainName";
    }
}
