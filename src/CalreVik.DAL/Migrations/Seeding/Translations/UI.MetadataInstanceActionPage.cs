namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    /// <summary>
    /// Seeds the label of the metadata page's record tab, which the compiled page looks up under its own type name.
    /// </summary>
    private void UIMetadataInstanceActionPage()
    {
      var group = GetOrCreateGroup ("AspNetCoreGeneratedDocument.Areas_Common_Views_Metadata_MetadataInstanceAction", "metadata page of the UI", _keyedElementsType);
      var metadataInstance = GetOrCreateItem (group, "metadataInstance", "record tab");

      GetOrCreateLabel (metadataInstance, _french, "Métadonnée");
      GetOrCreateLabel (metadataInstance, _english, "Metadata");
    }
  }
}
