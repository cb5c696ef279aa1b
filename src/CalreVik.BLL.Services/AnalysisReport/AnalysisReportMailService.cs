/*
 * Sends the e-mail telling a user that an analysis report is ready. SendMailAfterReport loads the
 * user who created the report and builds the body from the "AnalysisReportResultSuccess" template
 * through the base class. The base class calls BuildSpecificSubstitutionsDictionary here for the
 * report-specific placeholders: translated labels, the metadata's main label and a link to the
 * report page. The body is then sent to that user.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using NLog;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.AnalysisReport
{
   public class AnalysisReportMailService : MailServiceBase, IAnalysisReportMailService
   {
      protected readonly IMetadataInstanceService _metadataInstanceService;
      protected readonly IUserService _userService;

      public AnalysisReportMailService(IWebsiteUrlProvider websiteUrlHelper, IMailTemplateService mailTemplateService,
                                        IMetadataInstanceService metadataInstanceService, IApplicationSettingService applicationSettingService,
                                        IUITranslationProvider uiTranslationProvider,
                                        IUserService userService) : base(mailTemplateService, applicationSettingService, uiTranslationProvider, websiteUrlHelper)
      {
         _metadataInstanceService = metadataInstanceService;
         _userService = userService;
      }

      public void SendMailAfterReport(AnalysisReportResult analysisReportResult)
      {
         Logger.Debug("Start of mailings");

         // The recipient is the user who created the report.
         User userPreference = _userService.GetById((long)analysisReportResult.CreationUserId, false);

         Logger.Info("Start of email construction");
         string body = CreateEmail(userPreference,
                                     "AnalysisReportResultSuccess",
                                     analysisReportResult);
         Logger.Info("End of email construction");


         Logger.Info("Sending the mail");
         // A failed send is only logged, and the method returns normally either way.
         if (!SendEmail(userPreference, body))
         {
            Logger.Error("Impossible to send mail to user with ID : " + userPreference.Id.ToString() + ", verify email and server parameters");
         }

         Logger.Info("Mail sent");

         Logger.Debug("End of mailings");
      }

      /// <summary>
      /// Expects specificObject to be an AnalysisReportResult, because the as cast yields null for
      /// any other type; templateKey is not used here.
      /// </summary>
      protected override Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey)
      {
         AnalysisReportResult analysisReportResult = specificObject as AnalysisReportResult;
         var substituions = new Dictionary<string, string>();

         // The main label and the report link both use MetadataId, so the report page is addressed
         // by the metadata id.
         string metadataMainLabel = _metadataInstanceService.GetById(analysisReportResult.MetadataId, false).GetMainLabel();

         string resultAnalysisReportLabel = _uiTranslationProvider.GetLabel("GenericAnalysisReportMailLabels", "resultAnalysisReportLabel");
         string analysisReportAvailability = _uiTranslationProvider.GetLabel("GenericAnalysisReportMailLabels", "analysisReportAvailability");
         string linkSentenceToAccessTheAnalysisReportResult = _uiTranslationProvider.GetLabel("GenericAnalysisReportMailLabels", "linkSentenceToAccessTheAnalysisReportResult");
         string buttonAccess = _uiTranslationProvider.GetLabel("GenericAnalysisReportMailLabels", "buttonAccess");
         // Joins the segments with single slashes, e.g. root +
         // "/ImpactAnalysis/AnalysisReport/GetAnalysisReport/" + 15; a root resolved from the
         // request ends with a slash.
         string analysisReportUrl = _websiteUrlProvider.ResolveWebsiteUrl().TrimEnd('/') +
             "/ImpactAnalysis/AnalysisReport/GetAnalysisReport/" +
             analysisReportResult.MetadataId;

         // Each key is a placeholder in the template, and none repeats a common key from the base
         // class, which Dictionary.Add would reject.
         substituions.Add("{{resultAnalysisReportLabel}}", resultAnalysisReportLabel);
         substituions.Add("{{metadataMainLabel}}", metadataMainLabel);
         substituions.Add("{{analysisReportAvailability}}", analysisReportAvailability);
         substituions.Add("{{linkSentenceToAccessTheAnalysisReportResult}}", linkSentenceToAccessTheAnalysisReportResult);
         substituions.Add("{{analysisReportResultUrl}}", analysisReportUrl);
         substituions.Add("{{Button}}", buttonAccess);
         return substituions;

      }
   }
}
