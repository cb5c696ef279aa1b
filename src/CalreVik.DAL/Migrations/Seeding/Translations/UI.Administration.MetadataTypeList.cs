/*
 * Seeds the translation group for the administration page that lists metadata types: the group
 * comes first, then three items created in it, then one French and one English label per item. The
 * group handle returned by GetOrCreateGroup is the first argument of every GetOrCreateItem call,
 * and each item handle is what a GetOrCreateLabel call attaches text to, so the calls must run
 * group, items, labels.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    private void UIAdministrationMetadataTypeList()
    {
      var groupName = "UI.Administration.MetadataTypeList";
      var groupDescription = "UI page metadata list in Administration";
      var group = GetOrCreateGroup (groupName, groupDescription, _keyedElementsType);
      #region Items
      // Each item here passes its key again as its description, so the description carries no text
      // beyond the key.
      var headerIcon = GetOrCreateItem (group, "headerIcon", "headerIcon");
      var headerConfirmationHide = GetOrCreateItem (group, "headerConfirmationHide", "headerConfirmationHide");
      var messageConfirmationHide = GetOrCreateItem (group, "messageConfirmationHide", "messageConfirmationHide");
      #endregion
      #region Labels
      GetOrCreateLabel (headerIcon, _french, "Icône");
      GetOrCreateLabel (headerConfirmationHide, _french, "Confirmation de masquage d'un type de métadonnée");
      GetOrCreateLabel (messageConfirmationHide, _french, "Voulez-vous vraiment masquer le type de métadonnée ?");

      GetOrCreateLabel (headerIcon, _english, "Icon");
      GetOrCreateLabel (headerConfirmationHide, _english, "Confirmation of masking of a metadata type");
      GetOrCreateLabel (messageConfirmationHide, _english, "Are you sure you want to mask the metadata type?");
      #endregion
    }
  }

}
