/*
 * Handles tag work on metadata through JSON and partial views. Its actions list the activated tags
 * a metadata lacks, show the most used tags, create a tag, and attach or detach a tag from a
 * metadata. Writes go through the tag and tag-assignment services under the current user id from
 * the navigation context manager. Attaching and detaching also report whether the portal needs a
 * refresh. That happens when a tag gets its first assignment or loses its last one, judged from
 * the tag's assignment list read in the same request. Both depend on the TagAssignment feature
 * right for the metadata's domain: attaching uses it to decide the delete icon, detaching to allow
 * the change.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Services.Tags.Results;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.UIComponentModel;
using CalreVik.Front.UI.Areas.Common.Models.Tags;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class TagController : CalreVikControllerBase
    {
        #region Fields
        /// <summary>
        /// Records requests that are turned away, such as a missing id or a missing right.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITagAssignmentManagementService _tagAssignmentManagementService;
        private readonly ITagAssignmentService _tagAssignmentService;
        private readonly ITagManagementService _tagManagementService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ITagCategoryService _tagCategoryService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly ITagService _tagService;
        /// <summary>
        /// Passed to TagViewModel.Load whenever a tag view model is built for a partial.
        /// </summary>
        private readonly UriGenerator _uriGenerator;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserSecurityService _userSecurityService;
        #endregion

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
        #endregion

        public JsonResult GetTags(long? metadataId)
        {
            // Without a metadata id, the request is logged and answered with an empty JSON list.
            if (!metadataId.HasValue)
            {
                Logger.Error("Impossible to load tags for null metadata ID");

                return Json(new List<TagSelectListItem>());
            }

            var existingtags = _tagAssignmentManagementService.GetTagsForMetadataId(metadataId.Value);
            var tagIDsForMetadata = existingtags.Select(t => t.Id);
            // Candidates are the activated tags from GetAllOrdered(true) whose ids are not already
            // on the metadata, so no tag is offered twice.
            var resultTags = _tagManagementService.GetAllOrdered(true).Where(t => !tagIDsForMetadata.Contains(t.Id));

            var tagselectListItem = resultTags.Select(t => new TagSelectListItem
            {
                Priority = t.Priority,
                Selected = false,
                TagId = t.Id.Value,
                TagLabel = t.GetLabel(null),
            });

            // The final order is by translated label with the default string comparer, which is
            // culture-sensitive. It replaces the service order; Priority stays on each item.
            tagselectListItem = tagselectListItem.OrderBy(t => t.TagLabel);
            return Json(tagselectListItem.ToList());
        }

        [HttpPost]
        public IActionResult GetMostPopularTags()
        {
            var popularTagsToShow = new List<TagViewModel>();

            // Takes the five tags returned as most used and shows them by descending Priority, not
            // by usage count.
            var mostPopularTags = _tagManagementService.GetMostUsedTags(5).OrderByDescending(t => t.Priority);

            foreach (var tag in mostPopularTags)
            {
                var viewModel = new TagViewModel();
                viewModel.Load(tag, _uriGenerator);
                popularTagsToShow.Add(viewModel);
            }

            return PartialView("~/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml", popularTagsToShow);
        }

        [HttpPost]
        public IActionResult AddNewTag(string tagName)
        {
            var newNotifications = new List<UserNotification>();

            // A null or empty name creates nothing and returns JSON null.
            if (!string.IsNullOrEmpty(tagName))
            {
                var newTag = new Tag(_entityTranslationProvider, _tagCategoryService);
                newTag.SetInternalFields(tagName, null);
                // The tag is filled from the typed name by SetInternalFields and saved under the
                // current user. The result holds both the outcome and, when there is one, the
                // stored tag.
                TagResult tagResult = _tagManagementService.SaveOrUpdate(newTag, _navigationContextManager.UserId);

                // One message is built for every outcome: the result value's description formatted
                // with the tag's internal name.
                var msg = EnumTools.GetDescriptionFormat(tagResult.Result, newTag.InternalName);
                // AddSuccess gives a success notification, while Error and AlreadyExist give
                // errors. Any other result returns an empty list.
                if (tagResult.Result == TagResultEnum.AddSuccess)
                {
                    newNotifications.Add(new UserNotification("success", msg, tagName));
                }
                else if (tagResult.Result == TagResultEnum.Error)
                {
                    newNotifications.Add(new UserNotification("error", msg, tagName));
                }
                else if (tagResult.Result == TagResultEnum.AlreadyExist)
                {
                    newNotifications.Add(new UserNotification("error", msg, tagName));
                }

                // TagId is the stored tag's id, or null when the result holds no tag.
                return Json(new
                {
                    TagId = tagResult.Tag?.Id,
                    Notifications = newNotifications,
                });
            }
            else
            {
                return Json(null);
            }
        }

        [HttpPost]
        public IActionResult AddTagAssignment(long? tagId, long? metadataId)
        {
            // The tag's assignments are read before the new one is created, so a count of zero
            // means this is the tag's first assignment. For example, a tag with no assignment
            // gives 0 and sets RequirePortalRefresh; a tag already on two metadata gives 2 and
            // leaves it unset. Both ids are read with .Value, so both are required.
            var allTagAssignmentForTag = _tagAssignmentService.GetAllForTagId(tagId.Value, true);

            var newTagAssignment = new TagAssignment(_tagService) { TagId = tagId, MetadataId = metadataId };
            _tagAssignmentManagementService.Create(newTagAssignment, _navigationContextManager.UserId);
            var addedTagViewModel = new TagViewModel();
            if (allTagAssignmentForTag.Count == 0)
            {
                addedTagViewModel.RequirePortalRefresh = true;
            }
            // The tag from GetTagWithColor is the one the returned _TagTemplate partial renders.
            var dataTagWithColor = _tagManagementService.GetTagWithColor(tagId.Value);
            addedTagViewModel.Load(dataTagWithColor, _uriGenerator);
            var metadata = _metadataInstanceService.GetByIdFromDataBase(metadataId.Value);
            var activeUserRights = ActiveUserRightsProvider.GetNavigationRights(false);
            // The delete icon is shown only when the user holds the TagAssignment feature right
            // for the metadata's domain, the same check that DeleteTagAssignment enforces.
            addedTagViewModel.DisplayDeleteIcon = _userSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_TagAssignment",
                                                                                                                         metadata.GetDomainId(),
                                                                                                                         activeUserRights);

            return PartialView("~/Areas/Common/Views/Tags/_TagTemplate.cshtml", addedTagViewModel);
        }

        [HttpPost]
        public IActionResult DeleteTagAssignment(long? tagId, long? metadataId)
        {
            // A missing id and a missing right both end with RequirePortalRefresh false and no
            // change to any assignment.
            if (!metadataId.HasValue || !tagId.HasValue)
            {
                Logger.Error($"Impossible to get TagAssignments for metadata with id {metadataId} and tag with id {tagId}");

                return Json(new
                {
                    RequirePortalRefresh = false
                });
            }
            var metadata = _metadataInstanceService.GetByIdFromDataBase(metadataId.Value);
            if (!_userSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_TagAssignment", metadata.GetDomainId(), ActiveUserRightsProvider.GetNavigationRights(false)))
            {
                Logger.Error($"No right to delete TagAssignments for metadata with id {metadataId} and tag with id {tagId}");

                return Json(new
                {
                    RequirePortalRefresh = false
                });
            }
            // All assignments of the tag are loaded once and split in memory. Those on this
            // metadata are deleted, and the ones left decide whether the tag ends up with no
            // assignment at all.
            var allTagAssignmentForTag = _tagAssignmentService.GetAllForTagId(tagId.Value, true);
            var tagAssignmentsToDelete = allTagAssignmentForTag.Where(ta => ta.MetadataId == metadataId).ToList();
            // True when every assignment of the tag belongs to this metadata. For example, 3
            // assignments with 1 here gives 3 - 1 = 2, so false; 1 assignment here gives 1 - 1 =
            // 0, so true. A tag with no assignment also gives 0 - 0 = 0, so true.
            bool resultAtLastAssignment = allTagAssignmentForTag.Count - tagAssignmentsToDelete.Count == 0;

            foreach (var tagAssignment in tagAssignmentsToDelete)
            {
                // Each matching assignment is marked for deletion under the current user, and the
                // whole batch is written by one SaveList call.
                tagAssignment.MarkForDeletion(_navigationContextManager.UserId, null);
            }

            _tagAssignmentService.SaveList(tagAssignmentsToDelete);

            // The response carries only the refresh flag; an empty match still saves an empty list
            // and reports the flag computed above.
            return Json(new
            {
                RequirePortalRefresh = resultAtLastAssignment
            });
        }
    }
}
