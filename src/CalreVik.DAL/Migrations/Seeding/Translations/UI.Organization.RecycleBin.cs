/*
 * Seeds the translation group for the organisation recycle bin page, where deleted metadata is
 * listed and can be restored. The group handle from GetOrCreateGroup scopes 13 items created with
 * GetOrCreateItem, and each item handle then gets one French and one English label. The items
 * cover the page header and restore button, the column headers of the grid of deleted metadata,
 * and the texts of the restore confirmation dialog with its two restore options. Items must exist
 * before their labels, since the labels take the item handles as input.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    private void UIOrganizationRecycleBin()
    {
      var groupName = "UI.Organization.RecycleBin";
      var groupDescription = "Ui organisation recycle bin";
      var group = GetOrCreateGroup (groupName, groupDescription, _keyedElementsType);
      #region Items

      // The items split into three sets: two for the page itself, seven grid column headers
      // (category, type, label, domain, deleting user, date, origin), and four for the restore
      // dialog.
      var headerPage = GetOrCreateItem (group, "headerPage", "header page");
      var restoreButtonLabel = GetOrCreateItem (group, "restoreButtonLabel", "Label for restore button");
      var metadataCategoryGridHeader = GetOrCreateItem (group, "metadataCategoryGridHeader", "Title of the metadata category column grid header");
      var metadataTypeGridHeader = GetOrCreateItem (group, "metadataTypeGridHeader", "Title of the metadata type column grid header");
      var metadataLabelGridHeader = GetOrCreateItem (group, "metadataLabelGridHeader", "Title of the metadata label column grid header");
      var domainGridHeader = GetOrCreateItem (group, "domainGridHeader", "Title of the metadata domain column grid header");
      var deleteUserGridHeader = GetOrCreateItem (group, "deleteUserGridHeader", "Title of the delete user column grid header");
      var deleteDateGridHeader = GetOrCreateItem (group, "deleteDateGridHeader", "Title of the delete date column grid header");
      // deleteOriginGridHeader has the same description text as metadataLabelGridHeader; only its
      // key and its labels below tell the two apart.
      var deleteOriginGridHeader = GetOrCreateItem (group, "deleteOriginGridHeader", "Title of the metadata label column grid header");
      var headerRestoreMetadataDialog = GetOrCreateItem (group, "headerRestoreMetadataDialog", "Dialog header message for restoring metadata");
      var messageRestoreMetadataDialog = GetOrCreateItem (group, "messageRestoreMetadataDialog", "Dialog message for restoring metadata");
      // The two option items offer a wider and a wider-still restore: by their labels, the first
      // restores the metadata with its associations, and the second adds its descendants as well.
      var messageRestoreMetadataAndAssociationDomainDialog = GetOrCreateItem (group, "messageRestoreMetadataAndAssociationDomainDialog", "Restore metadata and associations option label");
      var messageRestoreMetadataAndAssociationAndDescendantForDomainDialog = GetOrCreateItem (group, "messageRestoreMetadataAndAssociationAndDescendantForDomainDialog", "Restore metadata, associations and descendants option label");

      #endregion
      #region Labels


      // The French labels are set in a different order from the item declarations, with
      // headerRestoreMetadataDialog second. Each call names its item handle, so order changes only
      // the sequence of calls, not which text goes to which item.
      GetOrCreateLabel (headerPage, _french, "Corbeille");
      GetOrCreateLabel (headerRestoreMetadataDialog, _french, "Restaurer une métadonnée");
      GetOrCreateLabel (restoreButtonLabel, _french, "Restaurer");
      GetOrCreateLabel (metadataCategoryGridHeader, _french, "Catégorie de métadonnée");
      GetOrCreateLabel (metadataTypeGridHeader, _french, "Type de métadonnée");
      // The label column header reads Label in both languages, set by two separate calls.
      GetOrCreateLabel (metadataLabelGridHeader, _french, "Label");
      GetOrCreateLabel (domainGridHeader, _french, "Domaine");
      GetOrCreateLabel (deleteUserGridHeader, _french, "Auteur de la suppression");
      GetOrCreateLabel (deleteDateGridHeader, _french, "Date de suppression");
      GetOrCreateLabel (deleteOriginGridHeader, _french, "Origine de la suppression");
      // The French question allows for one or several metadata items, while the English one uses
      // "the metadata" for either case.
      GetOrCreateLabel (messageRestoreMetadataDialog, _french, "Voulez vous restaurer la/les métadonnée(s) ?");
      GetOrCreateLabel (messageRestoreMetadataAndAssociationDomainDialog, _french, "Avec ses associations");
      GetOrCreateLabel (messageRestoreMetadataAndAssociationAndDescendantForDomainDialog, _french, "Avec ses associations et ses descendants");


      // The English block follows the French order exactly: 13 labels for 13 items.
      GetOrCreateLabel (headerPage, _english, "Recycle bin");
      GetOrCreateLabel (headerRestoreMetadataDialog, _english, "Restore a metadata");
      GetOrCreateLabel (restoreButtonLabel, _english, "Restore");
      GetOrCreateLabel (metadataCategoryGridHeader, _english, "Metadata category");
      GetOrCreateLabel (metadataTypeGridHeader, _english, "Metadata type");
      GetOrCreateLabel (metadataLabelGridHeader, _english, "Label");
      GetOrCreateLabel (domainGridHeader, _english, "Domain");
      GetOrCreateLabel (deleteUserGridHeader, _english, "Delete user");
      GetOrCreateLabel (deleteDateGridHeader, _english, "Delete date");
      GetOrCreateLabel (deleteOriginGridHeader, _english, "Delete origin");
      GetOrCreateLabel (messageRestoreMetadataDialog, _english, "Do you want to restore the metadata?");
      GetOrCreateLabel (messageRestoreMetadataAndAssociationDomainDialog, _english, "With the associations");
      GetOrCreateLabel (messageRestoreMetadataAndAssociationAndDescendantForDomainDialog, _english, "With the associations and descendants");
      #endregion


    }
  }

}
