namespace CalreVik.Contracts.Constants.Meta;

/// <summary>
/// Contains names of fields exported trough "More actions" buttons
/// </summary>
public static class ImportExportFieldsKeys
{
    /// <summary>
    /// This key has a MetadataImport_ prefix, and no FieldsKeys value matches it.
    /// </summary>
    public const string MetadataImportDomainName = "MetadataImport_DomainName";
}
