/*
 * Fills mail templates with the outcome of a CSV import and mails them to the users concerned.
 * SendMailAfterImport picks the template key from the import status. For each distinct user it
 * then builds the mail with CreateEmail from MailServiceBase, passing that key and the result, and
 * sends it with SendEmail. The override BuildSpecificSubstitutionsDictionary turns an
 * ImportFileResult into placeholder values, with one set for the error template and another for
 * the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Result;
using MimeKit;

namespace CalreVik.BLL.Services.ImportExportCommon.Emailing
{
    public class ImportCsvMailService : MailServiceBase
    {
        public ImportCsvMailService(IMailTemplateService mailTemplateService, 
                                    IApplicationSettingService applicationSettingService, 
                                    IUITranslationProvider uiTranslationProvider,
                                    IWebsiteUrlProvider websiteUrlHelper)
            : base(mailTemplateService, applicationSettingService, uiTranslationProvider, websiteUrlHelper) {}

        protected override Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey)
        {
            // specificObject must be an ImportFileResult; any other type makes this cast yield
            // null, and the first use of result below throws.
            var result = specificObject as ImportFileResult;
            var dictionary = new Dictionary<string, string>();

            string resultImportLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "ResultImportLabel"),
                importStartDateLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "ImportStartDateLabel"),
                importEndDateLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "ImportEndDateLabel"),
                durationLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "DurationLabel"),
                errorLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "ErrorLabel");

            var serviceProvider = DependencyLocator.Container.Resolve<IServiceProvider>();

            // Add throws on a repeated key, so each placeholder may appear only once across the
            // shared part and either branch.
            dictionary.Add("{{ResultImportLabel}}", resultImportLabel);
            dictionary.Add("{{FileName}}", result.Filename);
            dictionary.Add("{{ImportStartDateLabel}}", importStartDateLabel);
            dictionary.Add("{{BeginDate}}", result.Statistical.BeginDate.ToString());
            dictionary.Add("{{ImportEndDateLabel}}", importEndDateLabel);
            dictionary.Add("{{EndDate}}", result.Statistical.EndDate.ToString());
            dictionary.Add("{{DurationLabel}}", durationLabel);
            dictionary.Add("{{Duration}}", result.Statistical.Duration.ToString());
            dictionary.Add("{{ErrorLabel}}", errorLabel);

            // The key compared here must match the one SendMailAfterImport picks for an Error
            // status; any other key gets the statistics branch.
            if ("ImportCsvErrorEmail" == templateKey)
            {
                // GetLabelFormat inserts the file name into the translated error label.
                string importCsvErrorLabel = _uiTranslationProvider.GetLabelFormat("Generic.ImportMail", "ImportCsvErrorLabel",result.Filename),
                checkSettingsLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "CheckSettingsLabel"),
                csvFileFormatLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "CsvFileFormatTip"),
                contactAdminLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "ContactAdminLabel");

                dictionary.Add("{{ImportCsvErrorLabel}}", importCsvErrorLabel);
                dictionary.Add("{{CheckSettingsLabel}}", checkSettingsLabel);
                dictionary.Add("{{CSVFileFormat}}", csvFileFormatLabel);
                dictionary.Add("{{ContactAdminLabel}}", contactAdminLabel);
                // Only Error-level messages are kept, joined with HTML line breaks: errors "A" and
                // "B" give "A<br/>B", and no errors give an empty string.
                dictionary.Add("{{ErrorMessage}}",String.Join("<br/>",result.Messages.GetMessages().Where(m=> m.MessageLevel==MessageLevelEnum.Error).Select(x=>x.Message)));
            }
            else
            {
                string treatedLineLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "TreatedLineLabel"),
                insertLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "InsertLabel"),
                updateLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "UpdateLabel"),
                warningLabel = _uiTranslationProvider.GetLabel("Generic.ImportMail", "WarningLabel");

                dictionary.Add("{{TreatedLineLabel}}", treatedLineLabel);
                // The counts come from the import statistics methods; ErrorLabel was already added
                // above, so only the {{Error}} count is added in this branch.
                dictionary.Add("{{TreatedLines}}", result.Statistical.TreatedLines().ToString());
                dictionary.Add("{{InsertLabel}}", insertLabel);
                dictionary.Add("{{Insert}}", result.Statistical.Insert().ToString());
                dictionary.Add("{{UpdateLabel}}", updateLabel);
                dictionary.Add("{{Update}}", result.Statistical.Update().ToString());
                dictionary.Add("{{WarningLabel}}", warningLabel);
                dictionary.Add("{{Warning}}", result.Statistical.Warning().ToString());
                dictionary.Add("{{Error}}", result.Statistical.Error().ToString());
            }
            return dictionary;
        }


        /// <summary>
        /// Actual encapsulation of our email task logic
        /// </summary>
        public void SendMailAfterImport(ImportFileResult result, List<IUserInfos> users)
        {
            // Distinct drops repeated users by their equality, which is reference equality unless
            // the IUserInfos implementation overrides it, so the same person may still get two
            // mails.
            var usersMail = users.Distinct().ToList();
            
            Logger.Debug("Start of mailings");
            string mailTemplate = "ImportCsvResultEmail";
            if (result.Status == ImportStatusEnum.Error)
            {
                mailTemplate = "ImportCsvErrorEmail";
            }
            // Each user's mail is built and sent inside Parallel.ForEach, so CreateEmail and
            // SendEmail may run concurrently over the shared result, and log lines from different
            // users interleave.
            Parallel.ForEach(usersMail, u =>
                       {
                           Logger.Info("Start of email construction");
                           var mailContent = CreateEmail(u, mailTemplate, result);
                           Logger.Info("End of email construction");
                           AttachmentCollection attachment = null;
                           // Error imports send no attachment, so null is passed; other imports
                           // attach the log file found at LogFilePath.
                           if (result.Status != ImportStatusEnum.Error)
                           {
                               attachment = new AttachmentCollection();
                               attachment.Add(result.LogFilePath);
                           }
                           Logger.Info("Sending the mail");
                           // A failed send is logged and the loop goes on with the other users;
                           // nothing is reported back to the caller.
                           if (!SendEmail(u, mailContent, attachment))
                           {
                               Logger.Error("Impossible to send mail to user with ID : " + u.Id + ", verify email and server parameters");
                           }
                           Logger.Info("Mail sent");
                       });

            // Parallel.ForEach returns only after every user has been handled, so this line marks
            // the end of all sends.
            Logger.Debug("End of mailings");
        }
    }
}
