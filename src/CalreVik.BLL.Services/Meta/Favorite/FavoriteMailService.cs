/*
 * Builds and sends an HTML mail that tells one user about changes to their favorites. SendMail
 * hands construction to the base class, and the BuildSpecificSubstitutionsDictionary override
 * renders the parent/source blocks and then the metadata-type blocks into one "{{Rows}}" value.
 * Each block passes through three nested templates: a row per dictionary entry, a block with
 * title, icon and one section per event type, and a row-of-block listing that event's links. Each
 * level resolves a fresh IMailBuildingService from its own Autofac lifetime scope to fill {{Name}}
 * placeholders. Inner levels write event-title placeholders as literal text, and the outer
 * substitution dictionary gives them their translated values.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Mail;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace CalreVik.BLL.Services.Meta.Favorite
{
    public class FavoriteMailService : MailServiceBase, IFavoriteMailService
    {
        /// <summary>
        /// Used only to translate the synthetic "parent updated" row label; the same provider is
        /// also passed to the base constructor.
        /// </summary>
        private readonly IUITranslationProvider _translationProvider;

        public FavoriteMailService(IMailTemplateService mailTemplateService,
                                    IUITranslationProvider translationProvider,
                                    IApplicationSettingService applicationSettingService,
                                    IWebsiteUrlProvider websiteUrlProvider)
            : base(mailTemplateService, applicationSettingService, translationProvider, websiteUrlProvider)
        {
            _translationProvider = translationProvider;
        }

        /// <summary>
        /// A failed send is only logged as an error; the method returns normally and throws nothing
        /// to the caller.
        /// </summary>
        public void SendMail(IUserInfos user, MailModel favoriteMailModel)
        {
            Logger.Debug($"Start send mail for user {user.Id}");
            Logger.Info("Start of email construction");
            // The template key selects the outer favorites template; its favorite-specific
            // placeholders come from BuildSpecificSubstitutionsDictionary below.
            string messageToSend = CreateEmail(user, "FavoritesEmail", favoriteMailModel);
            Logger.Info("End of email construction");

            Logger.Info("Sending the mail");
            if (!SendEmail(user, messageToSend))
            {
                Logger.Error("Impossible to send mail to user with ID : " + user.Id + ", verify email and server parameters");
            }

            Logger.Info("Mail sent");
            Logger.Debug($"End of sending mail for user {user.Id}");
        }

        /// <summary>
        /// Renders one row template per dictionary entry and concatenates them in enumeration
        /// order, so an empty dictionary yields an empty string and a null one throws.
        /// </summary>
        private string CreateColumnOfBody(Dictionary<string, BlockMailModel> metadataBlocks)
        {
            string result = string.Empty;
            foreach (var blockByMetadata in metadataBlocks)
            {
                string block = string.Empty;
                // An entry equal to the default pair (null key, null value) still produces a row,
                // only with an empty {{Block}}.
                if (!blockByMetadata.Equals(default(KeyValuePair<string, BlockMailModel>)))
                {
                    block = CreateBlock(blockByMetadata);
                }

                var builderValue = new Dictionary<string, string>
                    {
                        { "{{Block}}", block }
                    };

                var rowMailTemplate = _mailTemplateService.GetByKey("FavoritesMetadataEmail_Row");
                // A new lifetime scope is opened per entry and disposed at the end of each loop
                // iteration.
                using var scope = DependencyLocator.Container.BeginLifetimeScope();
                var mailBuildingService = scope.Resolve<IMailBuildingService>();

                result += mailBuildingService.CreateEmailBody(rowMailTemplate, builderValue);
            }

            return result;
        }

        /// <summary>
        /// Event types missing from UnderlyingMetadata leave their out variable null, which
        /// CreateRowOfBlock turns into an empty section.
        /// </summary>
        private string CreateBlock(KeyValuePair<string, BlockMailModel> metadataDetailsByEventTypeByMetadataType)
        {
            metadataDetailsByEventTypeByMetadataType.Value.UnderlyingMetadata.TryGetValue(MetadataEventType.MetadataAdded, out var addedMetadata);
            metadataDetailsByEventTypeByMetadataType.Value.UnderlyingMetadata.TryGetValue(MetadataEventType.MetadataUpdated, out var updatedMetadata);
            metadataDetailsByEventTypeByMetadataType.Value.UnderlyingMetadata.TryGetValue(MetadataEventType.MetadataCommentsAdded, out var commentedMetadata);

            var rowUpdatedParent = new List<RowMailModel>();
            // A changed parent adds one row whose only content is a translated label, rendered as
            // its own section with no links.
            if (metadataDetailsByEventTypeByMetadataType.Value.ParentUpdated)
            {
                rowUpdatedParent.Add(CreateRowForUpdatedParent());
            }

            string title;
            // Without a URL the title is plain text; otherwise it becomes a link. Either way the
            // chosen value itself contains {{BlockTitle}} or {{BlockUrl}}, which are keys of the
            // same dictionary below.
            if (string.IsNullOrEmpty(metadataDetailsByEventTypeByMetadataType.Value.ParentRowMail.RowUrl))
            {
                title = "{{BlockTitle}}";
            }
            else
            {
                title = "<a style = 'width: 100 %; 'href = '{{BlockUrl}}'>{{BlockTitle}}</a>";
            }

            // The block title and URL are HTML-encoded, while the icon value is inserted as given.
            var builderValue = new Dictionary<string, string>
                {
                    { "{{RowTitle}}", title },
                    { "{{BlockTitle}}", WebUtility.HtmlEncode(metadataDetailsByEventTypeByMetadataType.Key) },
                    { "{{BlockUrl}}", WebUtility.HtmlEncode(metadataDetailsByEventTypeByMetadataType.Value.ParentRowMail.RowUrl) },
                    { "{{Icon}}", metadataDetailsByEventTypeByMetadataType.Value.Icon },
                    { "{{RowOfBlock_ParentUpdatedEvent}}", CreateRowOfBlock(MetadataEventType.MetadataUpdated, rowUpdatedParent, true) },
                    { "{{RowOfBlock_AddedEvent}}", CreateRowOfBlock(MetadataEventType.MetadataAdded, addedMetadata, false) },
                    { "{{RowOfBlock_UpdatedEvent}}", CreateRowOfBlock(MetadataEventType.MetadataUpdated, updatedMetadata, false) },
                    { "{{RowOfBlock_CommentEvent}}", CreateRowOfBlock(MetadataEventType.MetadataCommentsAdded, commentedMetadata, false) }
                };

            var blockMailTemplate = _mailTemplateService.GetByKey("FavoritesMetadataEmail_Block");
            using var scope = DependencyLocator.Container.BeginLifetimeScope();
            var mailBuildingService = scope.Resolve<IMailBuildingService>();

            return mailBuildingService.CreateEmailBody(blockMailTemplate, builderValue);
        }

        private RowMailModel CreateRowForUpdatedParent()
        {
            return new RowMailModel
            {
                RowLabel = _translationProvider.GetLabel("Generic.Labels", "changesAreOccured")
            };
        }

        /// <summary>
        /// Returns an empty string for a null or empty list, so that event's section disappears
        /// from the block. For example, MetadataAdded with two rows gives the
        /// {{AddMetadataForFavoriteTitle}} title and a two-item list of icon-plus-link entries.
        /// </summary>
        private string CreateRowOfBlock(MetadataEventType eventType, List<RowMailModel> metadataDetailsMailModels, bool isParentUpdated = false)
        {
            if (metadataDetailsMailModels == null || !metadataDetailsMailModels.Any())
            {
                return string.Empty;
            }

            string rowTitle = string.Empty;
            string eventIcon = string.Empty;
            switch (eventType)
            {
                case MetadataEventType.MetadataAdded:
                    rowTitle = @"{{AddMetadataForFavoriteTitle}}";
                    eventIcon = UIPathsConsts.MailCreatePicturesPath;
                    break;

                case MetadataEventType.MetadataUpdated:
                    eventIcon = UIPathsConsts.MailUpdatePicturesPath;
                    // For the parent-updated section the title is the first row's label, with null
                    // turned into an empty string, instead of a title placeholder.
                    rowTitle = isParentUpdated
                        ? metadataDetailsMailModels.Select(e => e.RowLabel ?? "").FirstOrDefault()
                        : "{{UpdateMetadataOnFavoriteTitle}}";
                    break;

                case MetadataEventType.MetadataCommentsAdded:
                    eventIcon = UIPathsConsts.MailCommentPicturesPath;
                    rowTitle = @"{{AddCommentOnFavoriteMetadataTitle}}";
                    break;
            }

            string rowContent = string.Empty;
            // Parent-updated sections keep empty content; only ordinary event rows list their
            // links.
            if (!isParentUpdated)
            {
                // The four braces in the interpolated string emit a literal {{websiteRootUrl}}
                // placeholder; each row's URL and label are HTML-encoded.
                rowContent = metadataDetailsMailModels.Select(e => $"<img src=\"{{{{websiteRootUrl}}}}/{eventIcon}\" width=\"16\" alt=\"\">" +
                                                                   $"<a href='{WebUtility.HtmlEncode(e.RowUrl)}'>{WebUtility.HtmlEncode(e.RowLabel)}</a>").ToList().ToHtmlList();
            }

            var builderValue = new Dictionary<string, string>
                {
                    { "{{RowOfBlock_Title}}", rowTitle},
                    { "{{RowOfBlock_Content}}", rowContent }
                };

            using var scope = DependencyLocator.Container.BeginLifetimeScope();
            var mailTemplate = _mailTemplateService.GetByKey("FavoritesMetadataEmail_RowOfBlock", true);
            var mailBuildingService = scope.Resolve<IMailBuildingService>();

            return mailBuildingService.CreateEmailBody(mailTemplate, builderValue);
        }

        /// <summary>
        /// Expects a MailModel; any other type makes the as-cast yield null and the next line
        /// throw. templateKey is not used here.
        /// </summary>
        protected override Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey = "")
        {
            MailModel favoriteMailModel = specificObject as MailModel;

            // Parent/source blocks are rendered before metadata-type blocks, and the two results
            // are concatenated into one {{Rows}} value.
            string rowOfPureMetadata = CreateColumnOfBody(favoriteMailModel.Body.ParentOrSourceBlockModels);
            rowOfPureMetadata += CreateColumnOfBody(favoriteMailModel.Body.MetadataTypeBlockModels);

            return new Dictionary<string, string>
            {
                 { "{{Rows}}", rowOfPureMetadata},
                 { "{{EventTime}}", DateTime.Now.ToString("G") },
                 { "{{FavoriteNewsLabel}}", _uiTranslationProvider.GetLabel("Generic.ImportMail", "FavoriteNewsLabel") },
                 { "{{AddMetadataForFavoriteTitle}}", _uiTranslationProvider.GetLabel("Generic.Labels", "add") },
                 { "{{UpdateMetadataOnFavoriteTitle}}", _uiTranslationProvider.GetLabel("Generic.Labels", "update") },
                 { "{{AddCommentOnFavoriteMetadataTitle}}", _uiTranslationProvider.GetLabel("Generic.Labels", "commentsAdded") }
            };
        }
    }
}
