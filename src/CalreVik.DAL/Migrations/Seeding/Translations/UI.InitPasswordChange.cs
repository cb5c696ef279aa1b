/*
 * Seeds the translation group for the page where a user sets a new password after asking for a
 * reset: one group, four items in it, then a French and an English label for each. Item handles
 * flow from GetOrCreateItem into GetOrCreateLabel, so items must exist before their labels are
 * set.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    private void UIInitPasswordChange()
    {
      var groupName = "UI.InitPasswordChange";
      var groupDescription = "init password after forgot page of the UI";
      var group = GetOrCreateGroup (groupName, groupDescription, _keyedElementsType);
      #region Items
      var titlePage = GetOrCreateItem (group, "titlePage", "titlePage");
      var success = GetOrCreateItem (group, "success", "success");
      var newPasswordPlaceHolder = GetOrCreateItem (group, "newPasswordPlaceHolder", "newPasswordPlaceHolder");
      var confirmNewPasswordPlaceHolder = GetOrCreateItem (group, "confirmNewPasswordPlaceHolder", "confirmNewPasswordPlaceHolder");
      #endregion
      #region Labels

      // Within each language the labels start with success and then titlePage, not the declaration
      // order. Pairing does not depend on that order, since each call names its item handle.
      GetOrCreateLabel (success, _french, "Votre nouveau mot de passe a été enregistré");
      GetOrCreateLabel (titlePage, _french, "Merci de saisir votre nouveau mot de passe");
      GetOrCreateLabel (newPasswordPlaceHolder, _french, "Nouveau mot de passe");
      GetOrCreateLabel (confirmNewPasswordPlaceHolder, _french, "Confirmer nouveau mot de passe");

      // The English block repeats the French block's order: four labels for four items.
      GetOrCreateLabel (success, _english, "Your new password has been registered");
      GetOrCreateLabel (titlePage, _english, "Please enter new password");
      GetOrCreateLabel (newPasswordPlaceHolder, _english, "New password");
      GetOrCreateLabel (confirmNewPasswordPlaceHolder, _english, "Confirm new password");
      #endregion
    }
  }
}
