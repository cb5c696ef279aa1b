/*
 * Seeds the largest UI translation group, the login page, which also holds texts for registration,
 * password reset and several authentication methods. One group handle is created first and passed
 * to every GetOrCreateItem call; each of the 35 returned item handles then receives exactly one
 * French and one English label through GetOrCreateLabel. Items must be created before their
 * labels, since the labels take the item handles as input. Adding a text means adding one item
 * line and two label lines, one per language.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    private void UILoginPage()
    {
      var groupName = "UI.LoginPage";
      var groupDescription = "Login page of the UI";
      var group = GetOrCreateGroup (groupName, groupDescription, _keyedElementsType);
      #region Items
      // Keys are passed exactly as written and mix casing: ErrorLoginFailed, ErrorLoginMandatory
      // and ErrorPasswordMandatory start upper case, while errorAccountNotValidated starts lower
      // case. New labels or lookups must repeat the exact spelling.
      var errorLoginFailed = GetOrCreateItem (group, "ErrorLoginFailed", "Failed to log in user");
      var errorAccountNotValidated = GetOrCreateItem (group, "errorAccountNotValidated", "Failed to log in user because the account is not validated");
      // accountDeleted is stored under the key errorAccountDeleted; the variable name drops the
      // prefix.
      var accountDeleted = GetOrCreateItem (group, "errorAccountDeleted", "Failed to log in user because the account is deleted");
      var errorLoginMandatory = GetOrCreateItem (group, "ErrorLoginMandatory", "Login field can not be empty");
      var errorPasswordMandatory = GetOrCreateItem (group, "ErrorPasswordMandatory", "Password field can not be empty");
      var messageWelcomeLogin = GetOrCreateItem (group, "MessageWelcomeLogin", "Please enter the information to log in");
      // Several variables are named unlike their keys: moduleRegister is MessageRegister,
      // linkRegister is CreateAccountHref, here is Here, emailLogin is emailOrLoginPlaceHolder,
      // connexionLabel is labelConnection and connexionInProgressLabel is labelLoginInProgress.
      var moduleRegister = GetOrCreateItem (group, "MessageRegister", "create account message");
      var linkRegister = GetOrCreateItem (group, "CreateAccountHref", "label inscription");
      var here = GetOrCreateItem (group, "Here", "ici");
      var forgotAccess = GetOrCreateItem (group, "forgotAccess", "forgot password");
      var emailLogin = GetOrCreateItem (group, "emailOrLoginPlaceHolder", "Email or login placeHolder");
      var connexionLabel = GetOrCreateItem (group, "labelConnection", "labelConnection");
      var connexionInProgressLabel = GetOrCreateItem (group, "labelLoginInProgress", "labelLoginInProgress");
      var rememberMeLabel = GetOrCreateItem (group, "rememberMe", "rememberMe");
      var registrationSuccess = GetOrCreateItem (group, "registrationSuccess", "registrationSuccess");
      var registrationFailed = GetOrCreateItem (group, "registrationFailed", "registrationFailed");
      var resetPasswordFailedMsg = GetOrCreateItem (group, "resetPasswordFailedMsg", "resetPasswordFailedMsg");
      var resetPasswordFailedAttempt = GetOrCreateItem (group, "resetPasswordFailedAttempt", "resetPasswordFailedAttempt");
      var invalidResetPasswordAttempt = GetOrCreateItem (group, "invalidResetPasswordAttempt", "invalidResetPasswordAttempt");
      var linkToLogin = GetOrCreateItem (group, "linkToLogin", "linkToLogin");
      var comparePassword = GetOrCreateItem (group, "comparePassword", "comparePassword");
      // The items from here to openIdAuthentication cover the alternative sign-in methods, the
      // switch back to classic login and the group-membership message. Each gets both language
      // labels below, like every item in this method.
      var windowsAuthentication = GetOrCreateItem (group, "windowsAuthentication", "windowsAuthentication");
      var adfsAuthentication = GetOrCreateItem(group, "adfsAuthentication", "adfsAuthentication");
      var azureADAuthentication = GetOrCreateItem(group, "azureADAuthentication", "azureADAuthentication");
      var activateWindowsAuthentication = GetOrCreateItem (group, "activateWindowsAuthentication", "activateWindowsAuthentication");
      var classicLogin = GetOrCreateItem (group, "classicLogin", "classicLogin");
      var adGroupNeed = GetOrCreateItem(group, "adGroupNeed", "adGroupNeed");
      var openIdAuthentication = GetOrCreateItem(group, "openIdAuthentication", "openIdAuthentication");

      // The seven register-page field items carry a full sentence as their description. Many of
      // the items above instead repeat their key as the description.
      var loginRegisterField = GetOrCreateItem(group, "loginRegisterField", "The label of the field for login in register page");
      var passwordRegisterField = GetOrCreateItem(group, "passwordRegisterField", "The label of the field for password in register page");
      var confirmPasswordRegisterField = GetOrCreateItem(group, "confirmPasswordRegisterField", "The label of the field for confirm password in register page");
      var firstNameRegisterField = GetOrCreateItem(group, "firstNameRegisterField", "The label of the field for first name in register page");
      var lastNameRegisterField = GetOrCreateItem(group, "lastNameRegisterField", "The label of the field for last name in register page");
      var languageRegisterField = GetOrCreateItem(group, "languageRegisterField", "The label of the field for language in register page");
      var emailRegisterField = GetOrCreateItem(group, "emailRegisterField", "The label of the field for email in register page");

      #endregion
      #region Labels

      // The French block starts with emailLogin, while the English block places it after
      // forgotAccess. Placement inside a block does not change which item receives which text,
      // because each call names its item handle.
      GetOrCreateLabel (emailLogin, _french, "Identifiant");
      // {0} is a composite-format slot kept in both languages, so the same single argument fits
      // either label: formatting the English text with "timeout" gives "Login failed: timeout".
      GetOrCreateLabel (errorLoginFailed, _french, "Erreur de connexion : {0}");
      GetOrCreateLabel (errorAccountNotValidated, _french, "Votre compte est en attente de validation");
      GetOrCreateLabel (accountDeleted, _french, "Votre accès à cette application a été désactivé");
      GetOrCreateLabel (errorLoginMandatory, _french, "Le login doit être renseigné");
      GetOrCreateLabel (errorPasswordMandatory, _french, "Le mot de passe doit être renseigné");
      GetOrCreateLabel (messageWelcomeLogin, _french, "Bienvenue");
      GetOrCreateLabel (moduleRegister, _french, "Créez votre compte maintenant");
      GetOrCreateLabel (linkRegister, _french, "Vous ne possédez pas de compte ?");
      GetOrCreateLabel (here, _french, "ici");
      GetOrCreateLabel (forgotAccess, _french, "Vous rencontrez des difficultés pour vous connecter ?");
      GetOrCreateLabel (connexionLabel, _french, "Se connecter");
      GetOrCreateLabel (connexionInProgressLabel, _french, "Connexion en cours...");
      GetOrCreateLabel (rememberMeLabel, _french, "Rester connecté(e)");
      GetOrCreateLabel (registrationSuccess, _french, "Inscription réussie !");
      GetOrCreateLabel (registrationFailed, _french, "Échec lors de l'inscription");
      GetOrCreateLabel (resetPasswordFailedMsg, _french, "Cet utilisateur n'existe pas dans la base de données.");
      GetOrCreateLabel (resetPasswordFailedAttempt, _french, "La tentative de réinitialisation du mot de passe a échoué");
      GetOrCreateLabel (invalidResetPasswordAttempt, _french, "Tentative de réinitialisation de mot de passe invalide.");
      GetOrCreateLabel (linkToLogin, _french, "Cliquez ici pour vous identifier");
      GetOrCreateLabel (comparePassword, _french, "Le mot de passe et le mot de passe de confirmation ne correspondent pas.");
      GetOrCreateLabel (windowsAuthentication, _french, "Authentification Windows");
      GetOrCreateLabel (adfsAuthentication, _french, "Authentification AD FS");
      GetOrCreateLabel(azureADAuthentication, _french, "Authentification Azure AD");
      GetOrCreateLabel (activateWindowsAuthentication, _french, "Activer l'authentification Windows");
      GetOrCreateLabel (classicLogin, _french, "Connexion classique");
      GetOrCreateLabel(adGroupNeed, _french, "Vous devez faire partie d'au moins un groupe dans votre Active Directory. Merci de contacter un administrateur.");
      GetOrCreateLabel(openIdAuthentication, _french, "Authentification Open ID");

      // Login and Email read the same in French and English here, but each language still gets its
      // own call, so changing one language's text leaves the other untouched.
      GetOrCreateLabel(loginRegisterField, _french, "Login");
      GetOrCreateLabel(passwordRegisterField, _french, "Mot de passe");
      GetOrCreateLabel(confirmPasswordRegisterField, _french, "Confirmation du mot de passe");
      GetOrCreateLabel(firstNameRegisterField, _french, "Prénom");
      GetOrCreateLabel(lastNameRegisterField, _french, "Nom");
      GetOrCreateLabel(languageRegisterField, _french, "Langue");
      GetOrCreateLabel(emailRegisterField, _french, "Email");


      // The English block covers the same 35 items as the French block, one label each.
      GetOrCreateLabel (errorLoginFailed, _english, "Login failed: {0}");
      GetOrCreateLabel (errorAccountNotValidated, _english, "Your account is awaiting validation");
      GetOrCreateLabel (accountDeleted, _english, "Your access to this app has been disabled");
      GetOrCreateLabel (errorLoginMandatory, _english, "Login field must be filled in");
      GetOrCreateLabel (errorPasswordMandatory, _english, "Password field must be filled in");
      GetOrCreateLabel (messageWelcomeLogin, _english, "Welcome, please login");
      GetOrCreateLabel (moduleRegister, _english, "Create your account now");
      GetOrCreateLabel (linkRegister, _english, "Don't have an account?");
      GetOrCreateLabel (here, _english, "here");
      GetOrCreateLabel (forgotAccess, _english, "Having trouble connecting?");
      GetOrCreateLabel (emailLogin, _english, "Email/Login");
      GetOrCreateLabel (connexionLabel, _english, "Log in");
      GetOrCreateLabel (connexionInProgressLabel, _english, "Login in progress...");
      GetOrCreateLabel (rememberMeLabel, _english, "Remember me");
      GetOrCreateLabel (registrationSuccess, _english, "Registration successful!");
      GetOrCreateLabel (registrationFailed, _english, "Registration failed");
      GetOrCreateLabel (resetPasswordFailedMsg, _english, "This user doesn't exist in the database.");
      GetOrCreateLabel (resetPasswordFailedAttempt, _english, "Password reset attempt failed.");
      GetOrCreateLabel (invalidResetPasswordAttempt, _english, "Invalid Password reset attempt.");
      GetOrCreateLabel (linkToLogin, _english, "Click here to login");
      GetOrCreateLabel (comparePassword, _english, "The password and confirmation password do not match.");
      GetOrCreateLabel (windowsAuthentication, _english, "Windows authentication");
       GetOrCreateLabel (adfsAuthentication, _english, "AD FS authentication");
      GetOrCreateLabel(azureADAuthentication, _english, "Azure AD authentication");
      GetOrCreateLabel (activateWindowsAuthentication, _english, "Activate windows authentication");
      GetOrCreateLabel (classicLogin, _english, "classic connection");
      GetOrCreateLabel(adGroupNeed, _english, "You must be part of at least one group in your Active Directory. Please contact an administrator.");
      GetOrCreateLabel(openIdAuthentication, _english, "Open ID authentication");

      GetOrCreateLabel(loginRegisterField, _english, "Login");
      GetOrCreateLabel(passwordRegisterField, _english, "Password");
      GetOrCreateLabel(confirmPasswordRegisterField, _english, "Confirm password");
      GetOrCreateLabel(firstNameRegisterField, _english, "First name");
      GetOrCreateLabel(lastNameRegisterField, _english, "Last name");
      GetOrCreateLabel(languageRegisterField, _english, "Language");
      GetOrCreateLabel(emailRegisterField, _english, "Email");
      #endregion Labels
    }
  }

}
