/*
 * Seeds the translation group for the licence page: four items, each given a French and then an
 * English label. The group handle from GetOrCreateGroup scopes the items, and the item handles
 * from GetOrCreateItem are what the labels attach to. Unlike some other groups, each item here has
 * a readable description rather than its key repeated.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    private void UILicencePage()
    {
      var groupName = "UI.LicencePage";
      var groupDescription = "Licence page of the UI";
      var group = GetOrCreateGroup (groupName, groupDescription, _keyedElementsType);
      #region Items
      // Variable names do not always match the key strings: insertApplicationLicenceMessage is
      // stored under insertApplicationLicenceKeyMessage, and moduleLicenceKeyMessage under
      // noModuleLicenceKey. Search by the key string, not the variable.
      var insertApplicationLicenceMessage = GetOrCreateItem (group, "insertApplicationLicenceKeyMessage", "Insert application licence key message");
      var insertModuleLicenceMessage = GetOrCreateItem (group, "insertModuleLicenceMessage", "Insert module licence key message");
      var licenceKeyPlaceHolder = GetOrCreateItem (group, "licenceKeyPlaceHolder", "Licence key place holder");
      var moduleLicenceKeyMessage = GetOrCreateItem (group, "noModuleLicenceKey", "No module licence key message");
      #endregion
      #region Labels
      GetOrCreateLabel (insertApplicationLicenceMessage, _french, "Veuillez insérer la clé de licence de l'application pour continuer");
      GetOrCreateLabel (insertModuleLicenceMessage, _french, "Veuillez insérer la clé de licence du module");
      GetOrCreateLabel (licenceKeyPlaceHolder, _french, "Clé de licence");
      GetOrCreateLabel (moduleLicenceKeyMessage, _french, "Vous n'avez pas la licence nécessaire pour accéder à ce module");


      GetOrCreateLabel (insertApplicationLicenceMessage, _english, "Please insert application licence key to continue");
      // The English text for this item ends with a trailing space, which is part of the stored
      // label as written.
      GetOrCreateLabel (insertModuleLicenceMessage, _english, "Please insert module licence key ");
      GetOrCreateLabel (licenceKeyPlaceHolder, _english, "Licence key");
      GetOrCreateLabel (moduleLicenceKeyMessage, _english, "You don’t have the licence to use this module");
      #endregion Labels
    }
  }

}
