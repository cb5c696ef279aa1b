/*
 * Manages tags: ordered listing, most-used tags, colour fallback to the theme's main colour
 * setting, saving with trimmed text and translation update, and logical deletion. Save and delete
 * report their outcome as a TagResult code and do not throw. Deleting a tag first marks its
 * assignments through TagAssignmentManagementService and only then marks and saves the tag. If the
 * assignment step fails, the tag stays unmarked and the result is DeleteError.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Tags.Results;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Tags
{
    public class TagManagementService : ITagManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ITagService _tagService;
        private readonly ITagAssignmentManagementService _tagAssignmentManagementService;
        private readonly ITagAssignmentService _tagAssignmentService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IApplicationSettingService _appSettingService;

        public TagManagementService(ITagService tagService, ITagAssignmentManagementService tagAssignmentManagementService, ITagAssignmentService tagAssignmentService, INavigationContextManager navigationContextManager, ITranslationUpdateService translationUpdateService, IApplicationSettingService appSettingService)
        {
            _tagService = tagService;
            _tagAssignmentManagementService = tagAssignmentManagementService;
            _tagAssignmentService = tagAssignmentService;
            _navigationContextManager = navigationContextManager;
            _translationUpdateService = translationUpdateService;
            _appSettingService = appSettingService;
        }

        /// <summary>
        /// Highest Priority first.
        /// </summary>
        public List<Tag> GetAllOrdered(bool onlyVisible = true)
        {
            return _tagService.GetAll(onlyVisible).OrderByDescending(t => t.Priority).ToList();
        }

        /// <summary>
        /// The assignment service picks the top tag IDs, but the tags are reordered by Priority, so
        /// the returned order does not follow usage counts.
        /// </summary>
        public List<Tag> GetMostUsedTags(int take)
        {
            var result = new List<Tag>();

            var tagIds = _tagAssignmentService.GetMostUsedTags(take).ToList();
            var mostUsedTags = _tagService.GetByIds(tagIds).OrderByDescending(t => t.Priority);

            ApplicationSetting themeColor = _appSettingService.GetByKey("UICustomization_ThemeMainColor", false);
            string themeColorStr = "";
            if (themeColor != null)
            {
                themeColorStr = themeColor.GetStringValue();
            }
            foreach (var tag in mostUsedTags)
            {
                // Tags without a colour of their own take the theme colour. If the setting is
                // missing, they take the initial value of themeColorStr.
                tag.Color = string.IsNullOrEmpty(tag.Color) ? themeColorStr : tag.Color;
                result.Add(tag);
            }
            return result;
        }
        /// <summary>
        /// Unlike GetMostUsedTags, this leaves the colour as it is when the theme setting is
        /// missing.
        /// </summary>
        public Tag GetTagWithColor(long tagId)
        {
            Tag tag = _tagService.GetById(tagId, false, false);
            if (string.IsNullOrEmpty(tag.Color))
            {
                ApplicationSetting themeColor = _appSettingService.GetByKey("UICustomization_ThemeMainColor", false);
                if (themeColor != null)
                {
                    tag.Color = themeColor.GetStringValue();
                }
            }

            return tag;
        }

        /// <summary>
        /// Trims the name and description, gives Label the trimmed name, and gives the internal
        /// name the same text with single quotes replaced by spaces. For example, " Bob's " becomes
        /// Label "Bob's" and internal name "Bob s". The preset AddSuccess or UpdateSuccess is
        /// replaced by AlreadyExist when another tag has that internal name, and in that case
        /// nothing is saved, although the audit stamps were already set on the passed object.
        /// </summary>
        public TagResult SaveOrUpdate(Tag tag, long? userId)
        {
            var result = new TagResult();
            try
            {
                if (tag == null)
                {
                    throw new ArgumentNullException(nameof(tag));
                }

                //Trimming des entrées
                string trimedLabel = tag.InternalName.SafeTrim();
                string trimedDescription = tag.InternalDescription.SafeTrim();
                tag.Label = trimedLabel;
                //Remove of single quotes because of error with Contains'
                tag.SetInternalFields(trimedLabel.Replace("'", " "), trimedDescription);

                if (tag.IsNew)
                {
                    tag.IsVisible = true;
                    tag.CreationUserId = userId;
                    tag.CreationTime = DateTime.UtcNow;
                    result.Result = TagResultEnum.AddSuccess;
                }
                else
                {
                    tag.UpdateUserId = userId;
                    tag.UpdateTime = DateTime.UtcNow;
                    result.Result = TagResultEnum.UpdateSuccess;
                }

                // The tag's own Id is passed so an existing tag is not reported as a duplicate of
                // itself.
                if (_tagService.Exists(tag.InternalName, tag.Id))
                {
                    result.Result = TagResultEnum.AlreadyExist;
                }
                else
                {
                    if (!tag.IsNew)
                    {
                        // For an existing tag, the stored internal name and description are put
                        // back, so the edited text reaches only Label and the translation holder.
                        var oldTag = _tagService.GetById(tag.Id.Value, false, false);
                        tag.SetInternalFields(oldTag.InternalName, oldTag.InternalDescription);
                    }

                    _tagService.Save(tag);

                    // The translation receives the trimmed description, not the stored one
                    // restored above.
                    var translationHolder = new TranslationLabelValueHolder { MainLabel = tag.Label, Description = trimedDescription };
                    _translationUpdateService.UpdateEntityTranslation(tag, translationHolder, null, null, true);

                    result.Tag = tag;
                    result.TagId = tag?.Id;
                }

            }
            catch (MissingElementException mex)
            {
                // A MissingElementException always maps to UpdateError, even for a new tag.
                Logger.Error(mex, "Error occurred while saving the tag");
                result.Result = TagResultEnum.UpdateError;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while saving the tag");
                if (tag == null)
                {
                    result.Result = TagResultEnum.Error;
                }
                else
                {
                    // A failure on a new tag reports AddError, and any other failure reports
                    // UpdateError.
                    result.Result = tag.IsNew ? TagResultEnum.AddError : TagResultEnum.UpdateError;
                }
            }
            return result;
        }

        /// <summary>
        /// The assignments are marked with the navigation context's user ID, while the tag is
        /// marked with the userId parameter, so the two can differ. A tag without an Id makes
        /// .Value throw, which is caught and reported as DeleteError.
        /// </summary>
        public TagResult LogicalDelete(Tag tag, long? userId)
        {
            var result = new TagResult();
            try
            {
                if (tag == null)
                {
                    throw new ArgumentNullException(nameof(tag));
                }

                Logger.Trace("Trying to delete logical tag assignments for the deleted tag " + tag.PrintableIdentifier);
                _tagAssignmentManagementService.LogicalDeleteForTag(tag.Id.Value, _navigationContextManager.UserId);

                tag.MarkForDeletion(userId, null);
                _tagService.Save(tag);
                result.TagId = tag.Id;
                result.Result = TagResultEnum.DeleteSuccess;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while saving the tag");
                if (tag == null)
                {
                    result.Result = TagResultEnum.Error;
                }
                else
                {
                    result.Result = TagResultEnum.DeleteError;
                }
            }
            return result;
        }
    }
}
