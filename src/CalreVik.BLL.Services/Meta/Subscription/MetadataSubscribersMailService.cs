/*
 * Builds and sends the HTML digest mail that tells one subscriber which metadata was added,
 * updated or commented. CreateEmail loads the user's language and the outer template, then renders
 * parent-or-source blocks followed by metadata-type blocks. Each dictionary entry becomes a row,
 * each row wraps a block, and each block holds up to four coloured event sections, with a template
 * filled at every level. The result and the recipient are kept in instance fields, so SendEmail
 * only works after CreateEmail and sends the mail built by the most recent call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Autofac;
using CalreVik.BLL.Core.Entities.Email;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Mail;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    public class MetadataSubscribersMailService : IMetadataSubscriptionMailService
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IMailTemplateService _mailTemplateService;
        private readonly ILanguageService _languageService;
        private readonly IMailBuildingService _mailBuildingService;
        private readonly ITranslationService _translationService;
        /// <summary>
        /// Set by CreateEmail and read by SendEmail to address the mail.
        /// </summary>
        private IUserInfos _user;
        /// <summary>
        /// Holds the last built body; SendEmail sends exactly this text.
        /// </summary>
        private string _body;
        private readonly IUITranslationProvider _translationProvider;

        public MetadataSubscribersMailService(IMailTemplateService mailTemplateService, ILanguageService languageService, IMailBuildingService mailBuildingService, ITranslationService translationService, IUITranslationProvider translationProvider)
        {
            _mailTemplateService = mailTemplateService;
            _languageService = languageService;
            _mailBuildingService = mailBuildingService;
            _translationService = translationService;
            _translationProvider = translationProvider;
        }
        /// <summary>
        /// Overwrites the stored user and body on every call, so build and send for one recipient
        /// must happen before the next recipient is built.
        /// </summary>
        public string CreateEmail(IUserInfos user, MailModel mailModel)
        {
            _user = user;
            // DefaultLanguageId.Value throws InvalidOperationException when the user has no
            // default language, so a language is required.
            var language = _languageService.GetById(user.DefaultLanguageId.Value, false);
            var bodyTemplate = _mailTemplateService.GetByKey("MetadataSubscribersEmail", true);

            // Parent-or-source rows come first in the mail and metadata-type rows follow, because
            // the two strings are concatenated in this order.
            var rows = CreateColumnOfBody(language, mailModel.Body.ParentOrSourceBlockModels);
            rows += CreateColumnOfBody(language, mailModel.Body.MetadataTypeBlockModels);

            // Names are HTML-encoded; EventTime is the server's local time in the current
            // culture's general "G" format.
            var mailPlaceholders = new Dictionary<string, string>
            {
                {"{{Rows}}", rows},
                {"{{websiteRootUrl}}", mailModel.WebSiteRootUrl},
                {"{{firstName}}", WebUtility.HtmlEncode(user.FirstName)},
                {"{{lastName}}", WebUtility.HtmlEncode(user.LastName)},
                {"{{Logo}}", mailModel.Logo},
                {"{{EventTime}}", DateTime.Now.ToString("G")},
                {"{{GreetingLabel}}", _translationService.GetTranslationForKey("Generic.ImportMail", "GreetingLabel", language).MainLabel},
                {"{{ReportTo}}", _translationService.GetTranslationForKey("Generic.ImportMail", "ReportTo", language).MainLabel}
            };

            return _body = _mailBuildingService.CreateEmailBody(bodyTemplate, mailPlaceholders);
        }

        /// <summary>
        /// Renders one row per dictionary entry and concatenates them; an empty dictionary yields
        /// an empty string.
        /// </summary>
        private string CreateColumnOfBody(ILanguage language, Dictionary<string, BlockMailModel> metadataBlocks)
        {
            var result = string.Empty;

            foreach (var metadataDetailsByEventTypeByMetadataType in metadataBlocks)
            {
                var htmlBlock = string.Empty;
                // A default pair (null key and null value) leaves the block empty, but a row is
                // still rendered for it.
                if (!metadataDetailsByEventTypeByMetadataType.Equals(default(KeyValuePair<string, BlockMailModel>)))
                {
                    htmlBlock = CreateBlock(language, metadataDetailsByEventTypeByMetadataType);
                }
                var mailPlaceholders = new Dictionary<string, string>
                {
                    {"{{Block}}", htmlBlock}
                };

                // The row template is fetched again on each iteration and filled by a builder
                // resolved from a fresh lifetime scope that is disposed after the row is built.
                var rowTemplate = _mailTemplateService.GetByKey("MetadataSubscribersEmail_Row", false);

                using (var scope = DependencyLocator.Container.BeginLifetimeScope())
                {
                    var mailService = scope.Resolve<IMailBuildingService>();
                    result += mailService.CreateEmailBody(rowTemplate, mailPlaceholders);
                }
            }

            return result;
        }

        /// <summary>
        /// Picks the row lists for the three event types from the block; TryGetValue leaves a list
        /// null when that event is absent, and CreateRowOfBlock turns null into an empty section.
        /// </summary>
        private string CreateBlock(ILanguage language, KeyValuePair<string, BlockMailModel> metadataDetailsByEventTypeByMetadataType)
        {
            metadataDetailsByEventTypeByMetadataType.Value.UnderlyingMetadata.TryGetValue(MetadataEventType.MetadataAdded, out List<RowMailModel> rowsOfBlock_Add);
            metadataDetailsByEventTypeByMetadataType.Value.UnderlyingMetadata.TryGetValue(MetadataEventType.MetadataUpdated, out List<RowMailModel> rowsOfBlock_Update);
            metadataDetailsByEventTypeByMetadataType.Value.UnderlyingMetadata.TryGetValue(MetadataEventType.MetadataCommentsAdded, out List<RowMailModel> rowsOfBlock_Comments);

            // The parent-changed section gets a single synthetic row only when ParentUpdated is
            // set; otherwise the list stays empty and that section renders nothing.
            var rowsOfBlock_ParentUpdated = new List<RowMailModel>();
            if (metadataDetailsByEventTypeByMetadataType.Value.ParentUpdated)
            {
                rowsOfBlock_ParentUpdated.Add(CreateRowForUpdatedParent());
            }

            // Without a URL the title is plain text; with one it becomes a link. Both forms carry
            // the {{BlockTitle}} marker, and the link also carries {{BlockUrl}}, whose values are
            // supplied by this same dictionary.
            string rowTitle;
            if (string.IsNullOrEmpty(metadataDetailsByEventTypeByMetadataType.Value.ParentRowMail.RowUrl))
            {
                rowTitle = "{{BlockTitle}}";
            }
            else
            {
                rowTitle = "<a style = 'width: 100 %; 'href = '{{BlockUrl}}'>{{BlockTitle}}</a>";
            }

            // The parent-changed section is rendered with MetadataUpdated plus the isParentUpdated
            // flag, which selects the grey style and the synthetic label instead of the normal
            // update style.
            var mailPlaceholders = new Dictionary<string, string>
            {
                {"{{RowTitle}}", rowTitle},
                {"{{BlockTitle}}", WebUtility.HtmlEncode(metadataDetailsByEventTypeByMetadataType.Key)},
                {"{{BlockUrl}}", WebUtility.HtmlEncode(metadataDetailsByEventTypeByMetadataType.Value.ParentRowMail.RowUrl)},
                {"{{Icon}}", metadataDetailsByEventTypeByMetadataType.Value.Icon},
                {"{{RowOfBlock_MetadataSubscribersParentUpdatedEvent}}", CreateRowOfBlock(language, MetadataEventType.MetadataUpdated, rowsOfBlock_ParentUpdated, true)},
                {"{{RowOfBlock_MetadataSubscribersAddedEvent}}", CreateRowOfBlock(language, MetadataEventType.MetadataAdded, rowsOfBlock_Add)},
                {"{{RowOfBlock_MetadataSubscribersUpdatedEvent}}", CreateRowOfBlock(language, MetadataEventType.MetadataUpdated, rowsOfBlock_Update)},
                {"{{RowOfBlock_MetadataSubscribersCommentsEvent}}", CreateRowOfBlock(language, MetadataEventType.MetadataCommentsAdded, rowsOfBlock_Comments)}
            };

            var emailTemplate = _mailTemplateService.GetByKey("MetadataSubscribersEmail_Block", false);

            using (var scope = DependencyLocator.Container.BeginLifetimeScope())
            {
                var mailService = scope.Resolve<IMailBuildingService>();
                return mailService.CreateEmailBody(emailTemplate, mailPlaceholders);
            }
        }

        /// <summary>
        /// The label comes from the UI translation provider with a null third argument rather than
        /// the recipient's language.
        /// </summary>
        private RowMailModel CreateRowForUpdatedParent()
        {
            return new RowMailModel
            {
                RowLabel = _translationProvider.GetLabel("Generic.Labels", "changesAreOccured", null)
            };
        }

        /// <summary>
        /// Returns one coloured section for one event type: title, background colour and a link
        /// list built from the rows.
        /// </summary>
        private string CreateRowOfBlock(ILanguage language, MetadataEventType eventType, List<RowMailModel> metadataDetailsMailModels, bool isParentUpdated = false)
        {
            // Null or empty input yields an empty string, so absent event types leave their
            // placeholder blank.
            if (metadataDetailsMailModels == null || !metadataDetailsMailModels.Any())
            {
                return string.Empty;
            }

            var title = string.Empty;

            // Grey is kept as the colour when eventType matches none of the cases, and the title
            // then stays empty.
            var color = "#888888";
            switch (eventType)
            {
                case MetadataEventType.MetadataAdded:
                    title = _translationService
                        .GetTranslationForKey("Generic.Labels", "add", language).MainLabel;
                    color = "#8cc63d";
                    break;
                case MetadataEventType.MetadataUpdated:
                    if (!isParentUpdated)
                    {
                        title = _translationService
                            .GetTranslationForKey("Generic.Labels", "update", language).MainLabel;
                        color = "#66b4f0";
                    }
                    else
                    {
                        // For the parent-changed section the title is the first row's label. For
                        // example, one synthetic row labelled by changesAreOccured gives that
                        // label as title, colour #e0e0e0 and, since content is skipped below, no
                        // link list.
                        title = metadataDetailsMailModels.Select(e => e.RowLabel ?? string.Empty).FirstOrDefault();
                        color = "#e0e0e0";
                    }
                    break;
                case MetadataEventType.MetadataCommentsAdded:
                    title = _translationService
                        .GetTranslationForKey("Generic.Labels", "commentsAdded", language).MainLabel;
                    color = "#ab60ab";
                    break;
            }

            var content = string.Empty;
            // Each row becomes an anchor with its URL and label HTML-encoded, and ToHtmlList
            // assembles the anchors into the content.
            if (!isParentUpdated)
            {
                content = metadataDetailsMailModels.Select(e => $"<a href='{WebUtility.HtmlEncode(e.RowUrl)}'>{WebUtility.HtmlEncode(e.RowLabel)}</a>").ToList().ToHtmlList();
            }

            var mailPlaceholders = new Dictionary<string, string>
            {
                {"{{BackgroundColor}}", color},
                {"{{RowOfBlock_Title}}", title},
                {"{{RowOfBlock_Content}}", content}
            };

            // Unlike the other templates, this one is fetched inside the scope with the true flag,
            // as in CreateEmail.
            using (var scope = DependencyLocator.Container.BeginLifetimeScope())
            {
                var emailTemplate = _mailTemplateService.GetByKey("MetadataSubscribersEmail_RowOfBlock", true);
                return scope.Resolve<IMailBuildingService>().CreateEmailBody(emailTemplate, mailPlaceholders);
            }
        }

        /// <summary>
        /// Sends the stored body to the stored user's name and address; both are null until
        /// CreateEmail has run.
        /// </summary>
        public bool SendEmail()
        {
            return _mailBuildingService.SendEmail(new List<MimeKit.MailboxAddress> { new MimeKit.MailboxAddress(_user.FullName, _user.Email) }, _body);
        }
    }
}
