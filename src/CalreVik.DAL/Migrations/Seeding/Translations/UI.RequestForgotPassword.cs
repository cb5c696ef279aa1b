/*
 * Seeds the translation group for the page where a user asks for a password reset: three items,
 * each given a French and then an English label. Item handles from GetOrCreateItem are passed to
 * GetOrCreateLabel, so items come first.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    private void UIRequestForgotPassword()
    {
      var groupName = "UI.RequestForgotPassword";
      var groupDescription = "Login page of the UI";
      var group = GetOrCreateGroup (groupName, groupDescription, _keyedElementsType);
      #region Items
      // The keys forgotAccess and success are also used in UI.LoginPage and UI.InitPasswordChange,
      // but here they are passed with this group and carry different texts.
      var forgotPasswordLabel = GetOrCreateItem (group, "forgotAccess", "forgot password");
      var success = GetOrCreateItem (group, "success", "success");
      var messageForgotPassword = GetOrCreateItem (group, "messageForgotPassword", "messageForgotPassword");
      #endregion
      #region Labels

      GetOrCreateLabel (forgotPasswordLabel, _french, "forgot access?");
      GetOrCreateLabel (success, _french, "Un Email vient de vous être envoyé avec un lien afin de réinitialiser votre mot de passe.");
      GetOrCreateLabel (messageForgotPassword, _french, "Demande de mot de passe");

      GetOrCreateLabel (forgotPasswordLabel, _english, "forgot access ?");
      GetOrCreateLabel (success, _english, "An Email has just been sent to you with a link to reset your password.");
      GetOrCreateLabel (messageForgotPassword, _english, "Request Forgot Password");
      #endregion
    }
  }
}
