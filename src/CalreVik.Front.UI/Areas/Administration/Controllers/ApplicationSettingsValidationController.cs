/*
 * Runs a test of the configured SMTP server and shows the outcome in a partial view, along with a
 * one-line summary of the server settings in which the password is masked. The action gets a
 * tester service, runs its test and reads back the parameters it used. It then fills the model
 * with a translated status message and, on failure, a shortened error text. Any exception is
 * reported with the same failure message. All page texts come from one translation group through
 * the two private helpers.
 */
#region using directives

using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Logging;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
using CalreVik.Framework.Net.Mail.Abstractions;
using System;
using Microsoft.AspNetCore.Mvc;

#endregion using directives

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    public class ApplicationSettingsValidationController : CalreVikControllerBase
    {
        #region controller methods

        #region Plateform > Settings for mail server
        [FeatureRequirement("Settings_MailServer")]
        public IActionResult SmtpTest()
        {
            // Init model
            SmtpTestResultModel model = new SmtpTestResultModel();
            try
            {
                // The tester is resolved inside the try, so a failure to get the service is also
                // reported on the page rather than thrown.
                ISmtpClientTester smtpTester = GetService<ISmtpClientTester>();
                var smtpTestResult = smtpTester.TestSmtpClient();
                string authenticationInformation;
                var parameters = smtpTester.EmailServerParameter;

                if (parameters.EnableAuthentication)
                {
                    // The password itself is never shown. If it is non-empty it appears as eight
                    // asterisks, otherwise as nothing, e.g. "yes (admin, ********)" or "yes
                    // (admin, )".
                    authenticationInformation = UITranslationProvider.GetLabel("Generic.Labels", "yes") + " (" + parameters.UserName + ", " + (string.IsNullOrEmpty(parameters.Password) ? string.Empty : "********") + ")";
                }
                else
                {
                    authenticationInformation = UITranslationProvider.GetLabel("Generic.Labels", "no");
                }
                model.SmtpServerSettings = GetTranslationFormat("SmtpSettingsSummary", parameters.SmtpServer, parameters.Port, parameters.OptionsSecurityString, authenticationInformation);
                // Only set here, so after an exception the model keeps whatever IsSuccess it was
                // created with.
                model.IsSuccess = smtpTestResult.IsSuccess;
                if (smtpTestResult.IsSuccess)
                {
                    // Email sent successfully
                    model.StatusMessage = GetTranslation("SmtpTestSuccess");
                }
                else
                {
                    // It seems something's wrong in the way you configured your email server. Email couldn't be sent
                    model.StatusMessage = GetTranslation("SmtpTestFailed");
                    // The error details are cut to 800 characters so a long server reply cannot
                    // overflow the page.
                    model.Details = StringTools.SafeCutAndEllipsis(smtpTestResult.ErrorDetails, 800, true);
                }
            }
            catch (Exception exception)
            {
                model.StatusMessage = GetTranslation("SmtpTestFailed");
                // The exception's ToString output, which includes the stack trace, is shortened to
                // the same 800-character limit.
                model.Details = StringTools.SafeCutAndEllipsis(exception.ToString(), 800, true);

                // It seems something's wrong in the way you configured your email server. Email couldn't be sent
            }

            // The same partial view renders success, test failure and exception.
            return View("_SmtpTestResult", model);
        }

        #endregion Plateform > Settings for mail server


        private string GetTranslation(string item)
        {
            return UITranslationProvider.GetLabel(PageTranslationGroup, item);
        }

        private string GetTranslationFormat(string item, params object[] args)
        {
            return UITranslationProvider.GetLabelFormat(PageTranslationGroup, item, args);
        }
        #endregion controller methods

        /// <summary>
        /// Shared by both translation helpers, so every page-specific label key is looked up in
        /// this group.
        /// </summary>
        private const string PageTranslationGroup = "UI.Administration.ApplicationSettingsValidation";
    }
}
