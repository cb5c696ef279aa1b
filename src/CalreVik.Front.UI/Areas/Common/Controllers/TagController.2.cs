/*
 * Handles tag work on metadata through JSON and partial views. Its actions list the tags a
 * metadata does not carry yet, show the most used tags, create a tag, and attach or detach a tag
 * from a metadata. Reads go through the tag and tag-assignment services, and writes are stamped
 * with the current user id from the navigation context manager. After changing tags or
 * assignments, the actions remove the PortalMenu session entry when it exists. Adding and removing
 * an assignment both depend on the TagAssignment feature right for the metadata's domain: one uses
 * it to show the delete icon, the other to allow the deletion.
 */
using CalreVik.BLL.Core.Entities.Tags;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.UIComponentModel;
using CalreVik.Framework.Contracts;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.UI.Areas.Common.Models.Tags;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Session;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class TagController
        : CalreVikControllerBase
    {
        #region Fields and Properties

        readonly ITagAssignmentManagementService _tagAssignmentManagementService;
        readonly ITagAssignmentService _tagAssignmentService;
        readonly ITagManagementService _tagManagementService;
        readonly IEntityTranslationProvider _entityTranslationProvider;
        readonly ITagCategoryService _tagCategoryService;
        readonly INavigationContextManager _navigationContextManager;
        readonly ITagService _tagService;
        /// <summary>
        /// Passed to TagViewModel.Load whenever a tag view model is built for a partial.
        /// </summary>
        readonly UriGenerator _uriGenerator;
        readonly IMetadataInstanceService _metadataInstanceService;
        readonly IUserSecurityService _userSecurityService;

        /// <summary>
        /// Records requests that are turned away, such as a missing id or a missing right.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion Fields and Properties

        #region Constructor

        public TagController(ITagAssignmentManagementService tagAssignmentManagementService, 
                                    ITagAssignmentService tagAssignmentService, 
                                    ITagManagementService tagManagementService, 
                                    IEntityTranslationProvider entityTranslationProvider, 
                                    ITagCategoryService tagCategoryService, 
                                    INavigationContextManager navigationContextManager,
                                    ITagService tagService,
                                    UriGenerator uriGenerator,
                                    IMetadataInstanceService metadataInstanceService,
                                    IUserSecurityService userSecurityService)
        {
            _tagAssignmentManagementService = tagAssignmentManagementService;
            _tagAssignmentService = tagAssignmentService;
            _tagManagementService = tagManagementService;
            _entityTranslationProvider = entityTranslationProvider;
            _tagCategoryService = tagCategoryService;
            _navigationContextManager = navigationContextManager;
            _tagService = tagService;
            _uriGenerator = uriGenerator;
            _metadataInstanceService = metadataInstanceService;
            _userSecurityService = userSecurityService;
        }

        #endregion Constructor

        #region Json

        public JsonResult GetTags(long? metadataId)
        {
            // A missing metadata id is logged and answered with an empty JSON list rather than an
            // error.
            if (metadataId == null)
            {
                Logger.Error("Impossible to load tags for null metadata ID");
                return Json(new List<TagSelectListItem>().ToList());
            }

            var metadataTags = _tagAssignmentManagementService.GetTagsForMetadataId(metadataId.Value);
            // Ids of tags already on the metadata. Only activated tags outside this set are
            // offered, so a tag is never proposed twice for the same metadata.
            var tagIdsForMetadata = metadataTags.Select(t => t.Id);

            var tags = _tagManagementService.GetAllOrdered(activated: true).Where(t => !tagIdsForMetadata.Contains(t.Id));
            IEnumerable<TagSelectListItem> results = tags.Select(t => new TagSelectListItem { Priority = t.Priority, Selected = false, TagId = t.Id.Value, TagLabel = t.GetLabel() });

            // Sorting by translated label replaces the order returned by GetAllOrdered; Priority
            // is still carried on each item.
            results = results.OrderBy(t => t.TagLabel);

            return Json(results.ToList());
        }

        #endregion Json

        #region Upper Buttons

        [HttpPost]
        public IActionResult GetMostPopularTags()
        {
            var viewModels = new List<TagViewModel>();
            // Takes the five tags returned as most used and shows them by descending Priority, not
            // by usage count.
            var tags = _tagManagementService.GetMostUsedTags(5).OrderByDescending(t => t.Priority);

            foreach (var tag in tags)
            {
                var model = new TagViewModel();
                model.Load(tag, _uriGenerator);
                viewModels.Add(model);
            }

            return PartialView(@"~/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml", viewModels);
        }

        [HttpPost]
        public IActionResult AddNewTag(string tagName)
        {
            var notifications = new List<CalreVik.Front.BLL.Notification.UserNotification>();
            // A null or empty name creates nothing and returns JSON null.
            if (!string.IsNullOrEmpty(tagName))
            {
                // The new tag gets the translation and category services through its constructor,
                // then SetInternalFields fills it from the typed name before SaveOrUpdate stores
                // it under the current user.
                var tag = new Tag(_entityTranslationProvider, _tagCategoryService);
                tag.SetInternalFields(tagName, null);
                var stateTag = _tagManagementService.SaveOrUpdate(tag, _navigationContextManager.UserId);

                // The message is the description of the result value formatted with the tag's
                // internal name. It is built before the branch, so every outcome shares it.
                string action = EnumTools.GetDescriptionFormat(stateTag.Result, tag.InternalName);
                // Only Ok clears the PortalMenu session entry and reports success. Duplicate and
                // InvalidName report errors, and any other result leaves the notification list
                // empty.
                if (stateTag.Result == CalreVik.BLL.Services.Tags.Results.TagResultEnum.Ok)
                {
                    if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
                    {
                        ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                    }
                    notifications.Add(new CalreVik.Front.BLL.Notification.UserNotification("success", action, tagName));
                }
                else if (stateTag.Result == CalreVik.BLL.Services.Tags.Results.TagResultEnum.Duplicate)
                {
                    notifications.Add(new CalreVik.Front.BLL.Notification.UserNotification("error", action, tagName));
                }
                else if (stateTag.Result == CalreVik.BLL.Services.Tags.Results.TagResultEnum.InvalidName)
                {
                    notifications.Add(new CalreVik.Front.BLL.Notification.UserNotification("error", action, tagName));
                }
                // The response carries the saved tag's id when the result holds a tag, otherwise
                // null, plus the notifications.
                return Json(new { tagId = stateTag.Tag?.Id, notifications = notifications });
            }
            return Json(null);
        }

        [HttpPost]
        public IActionResult AddTagAssignment(long? tagId, long? metadataId)
        {
            // Links the tag to the metadata under the current user. Both ids are read with .Value
            // further down, so both are required.
            var tagAssignment = new TagAssignment(_tagService) { TagId = tagId, MetadataId = metadataId };
            _tagAssignmentManagementService.Create(tagAssignment, _navigationContextManager.UserId);

            if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
            {
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            }

            // The tag loaded by GetTagWithColor is the one the returned _TagTemplate partial
            // renders.
            Tag tag = _tagManagementService.GetTagWithColor(tagId.Value);

            var model = new TagViewModel();
            model.Load(tag, _uriGenerator);

            var metadata = _metadataInstanceService.GetByIdFromDataBase(metadataId.Value);
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            // The delete icon is shown only when the user holds the TagAssignment feature right
            // for the metadata's domain. DeleteTagAssignment enforces the same check.
            model.DisplayDeleteIcon = _userSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_TagAssignment", metadata.GetDomainId(), rights);
            return PartialView(@"~/Areas/Common/Views/Tags/_TagTemplate.cshtml", model);
        }

        [HttpPost]
        public void DeleteTagAssignment(long? tagId, long? metadataId)
        {
            // Missing ids are only logged. Because the action is void, the client gets an empty
            // response both here and after a real deletion.
            if (metadataId == null || tagId == null)
            {
                Logger.Error($"Impossible to get TagAssignments for metadata with id {metadataId} and tag with id {tagId}");
                return;
            }

            var metadata = _metadataInstanceService.GetByIdFromDataBase(metadataId.Value);
            // Deleting requires the TagAssignment feature right on the metadata's domain; without
            // it the request is logged and nothing changes.
            if (!_userSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_TagAssignment", metadata.GetDomainId(), ActiveUserRightsProvider.GetNavigationRights()))
            {
                Logger.Error($"No right to delete TagAssignments for metadata with id {metadataId} and tag with id {tagId}");
                return;
            }

            // Every assignment for this tag and metadata pair is marked for deletion by the
            // current user and written in one SaveList call, so duplicate pairs are removed
            // together.
            var tagsAssignments = _tagAssignmentService.GetAllForTagIdAndMetadataId(tagId.Value, metadataId.Value, true);

            foreach (var t in tagsAssignments)
            {
                t.MarkForDeletion(_navigationContextManager.UserId);
            }

            _tagAssignmentService.SaveList(tagsAssignments);

            // The PortalMenu entry is cleared even when no assignment matched.
            if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
            {
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            }
        }

        #endregion Upper Buttons
    }
}
