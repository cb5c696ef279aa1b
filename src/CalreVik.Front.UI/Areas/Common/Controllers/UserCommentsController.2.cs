/*
 * Serves item comment threads as JSON: paged top-level comments, paged answers and single
 * comments, plus saving, deleting and validating comments with notification lists for the client.
 * Every action first calls SetContext on the management service with the online mode and the
 * current navigation rights, before any other service call. The listing actions ask for one row
 * more than they show, so GenerateListUserCommentsModel can tell whether another page exists. That
 * helper loads the related items in one batch and builds one view model per shown comment, with
 * its rights, creator avatar and answer count.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.UI.Areas.Common.Models;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class UserCommentsController : CalreVikControllerBase
    {
        private readonly IUserCommentsRightService _userCommentsRightService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IDataTypeService _dataTypeService;
        private readonly IUserCommentService _userCommentService;
        private readonly IUserService _userService;
        private readonly IUserCommentsManagementService _userCommentsManagementService;
        private readonly IUserPictureService _userPictureService;

        public UserCommentsController(IUserCommentService userCommentService, IUserService userService, IUserCommentsManagementService userCommentsManagementService,
            IUserPictureService userPictureService, IUserCommentsRightService userCommentsRightService, ITagTransformationManager tagTransformationManager,
            IApplicationFeatureService applicationFeatureService, IMetadataInstanceService metadataInstanceService, IDataTypeService dataTypeService)
        {
            _userCommentsRightService = userCommentsRightService;
            _tagTransformationManager = tagTransformationManager;
            _applicationFeatureService = applicationFeatureService;
            _metadataInstanceService = metadataInstanceService;
            _dataTypeService = dataTypeService;
            _userCommentService = userCommentService;
            _userService = userService;
            _userCommentsManagementService = userCommentsManagementService;
            _userPictureService = userPictureService;
        }

        /// <summary>
        /// Returns one page of answers, with metadataId used as the parent passed to GetAnswers.
        /// metadataId must have a value, because .Value throws on a null nullable.
        /// </summary>
        public IActionResult GetResponse(long? metadataId, int start, int count, long? filterByCommentId)
        {
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Online, ActiveUserRightsProvider.GetNavigationRights());

            // One extra row is requested as a look-ahead. Example: start 0, count 10 asks for 11
            // rows; if 11 come back, only 10 are shown and HaveMoreComments is true.
            PaginationCriteria paginationCriteria = new PaginationCriteria(start, count + 1);
            IEnumerable<UserComment> userComments = _userCommentService.GetAnswers(metadataId.Value, paginationCriteria);
            UserCommentsListViewModel paginatedCommentList = GenerateListUserCommentsModel(userComments, count, filterByCommentId);
            // Parent tells the client which thread these answers belong to.
            paginatedCommentList.Parent = metadataId;
            // Start becomes the offset of the next page: start 20 with count 10 gives 30.
            paginatedCommentList.Start = count + start;
            return Json(paginatedCommentList);
        }

        /// <summary>
        /// Lists the comments of an item or an association. When filterByCommentId is given, that
        /// comment's creation time is passed to the query along with the page bounds. forPortal is
        /// used only for the posting-right check.
        /// </summary>
        public IActionResult GetComments(long? metadataId, long? associationId, int start, int count, long? filterByCommentId, bool forPortal)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Online, navigationRights);
            
            UserComment userComment = null;

            // If the filter id matches no comment, userComment stays null and the query gets a
            // null creation time.
            if (filterByCommentId.HasValue)
            {
                userComment = _userCommentService.GetById(filterByCommentId.Value, true);
            }

            PaginationCriteria paginationCriteria = new PaginationCriteria(start, count + 1);
            // respectShowInPortal is always true here, whatever forPortal holds.
            IEnumerable<UserComment> userComments = _userCommentService.GetForMetadataOrAssociation(metadataId, associationId, null, userComment?.CreationTime, respectShowInPortal: true, paginationCriteria);
            UserCommentsListViewModel paginatedCommentList = GenerateListUserCommentsModel(userComments, count, filterByCommentId);

            paginatedCommentList.Start = count + start;
            // Only a page starting below offset 10 with no filter is marked top level. The test
            // uses the fixed value 10, not count: start 0 is top level, start 10 is not.
            if (start < 10 && !filterByCommentId.HasValue)
            {
                paginatedCommentList.IsTopLevel = true;
            }

            ApplicationFeature applicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_PostUserComments");
            // Unlike the listing, the posting right needs metadataId, so an association-only
            // request gets no posting right here.
            paginatedCommentList.RightPost = metadataId.HasValue && _userCommentsRightService.UserHasRight(metadataId.Value, navigationRights, applicationFeature.Id.Value, forPortal);
            return Json(paginatedCommentList);
        }

        /// <summary>
        /// Returns a one-comment list model. If the id matches nothing, an empty model with default
        /// flags is returned.
        /// </summary>
        public IActionResult GetComment(long userCommentId)
        {
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Online, ActiveUserRightsProvider.GetNavigationRights());

            var userComments = new List<UserComment>();
            var userCommentsViewModels = new UserCommentsListViewModel();
            var userComment = _userCommentService.GetById(userCommentId);

            if (userComment != null)
            {
                userComments.Add(userComment);
                // Passing the list size as count makes HaveMoreComments false. Passing the
                // comment's own id as the filter sets UsedByHistory on its view model.
                userCommentsViewModels = GenerateListUserCommentsModel(userComments, userComments.Count, userComment.Id.Value);
                userCommentsViewModels.IsTopLevel = false;
            }

            return Json(userCommentsViewModels);
        }

        /// <summary>
        /// Update handles both creation and edits of the posted comment. Its result maps to one
        /// notification. Added and Updated give success. Unchanged, Deleted and Error give error.
        /// NoRightAccess gives a fixed error text.
        /// </summary>
        public IActionResult SaveComment([FromBody] UserCommentPostViewModel userCommentPost)
        {
            var userNotifications = new List<UserNotification>();
            UserNotification userNotification = null;

            _userCommentsManagementService.SetContext(MetadataConsultationModes.Online, ActiveUserRightsProvider.GetNavigationRights());

            var userCommentsResult = _userCommentsManagementService.Update(userCommentPost, NavigationContextManager.User, NavigationContextManager);
            // The notification text is the description attached to the result enum value.
            var transationResult = userCommentsResult.Result.GetDescription();
            var name = userCommentsResult.MetadataInstanceName ?? "";
            if (userCommentsResult.Result == UserCommentsResultEnum.Added ||
                userCommentsResult.Result == UserCommentsResultEnum.Updated)
            {
                userNotification = new UserNotification
                {
                    NameEntity = name,
                    Message = transationResult,
                    Type = "success"
                };
                    
            }
            else if (userCommentsResult.Result == UserCommentsResultEnum.Unchanged ||
                 userCommentsResult.Result == UserCommentsResultEnum.Deleted||
                 userCommentsResult.Result== UserCommentsResultEnum.Error)
            {
                userNotification = new UserNotification
                {
                    NameEntity = name,
                    Message = transationResult,
                    Type = "error"
                };
            }
            else if(userCommentsResult.Result==UserCommentsResultEnum.NoRightAccess)
            {
                userNotification = new UserNotification
                {
                    NameEntity = "Error Right Access",
                    Message = "Error Right Access",
                    Type = "error"
                };
            }

            // The list always holds exactly one entry. For a result outside the three branches,
            // that entry is null.
            userNotifications.Add(userNotification);
            return Json(userNotifications);
        }

        /// <summary>
        /// Deletes the given comments and sums up the outcome in at most two notifications: first
        /// an error if any comment still has answers, then a success if any was deleted. Example:
        /// three ids, two deleted and one with answers, give one error and one success.
        /// </summary>
        public IActionResult UserCommentsDeletion(List<long> userCommentsId)
        {
            var userNotifications = new List<UserNotification>();
            UserNotification userNotification = null;
            string deletedElements = string.Empty;
            string failedToDeleteElements = string.Empty;

            _userCommentsManagementService.SetContext(MetadataConsultationModes.Online, ActiveUserRightsProvider.GetNavigationRights());

            // GetValueOrThrow throws with the given message when the acting user id cannot be
            // resolved.
            var deleteResults = _userCommentsManagementService.Delete(userCommentsId, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"), NavigationContextManager);

            foreach (var deleteResult in deleteResults)
            {
                // Results without an item name are skipped, so they count as neither deleted nor
                // failed.
                if (!string.IsNullOrEmpty(deleteResult.MetadataInstanceName))
                {
                    if (deleteResult.Result == UserCommentsResultEnum.StatusChanged)
                    {
                        // A StatusChanged result counts as a deletion. The joined names only serve
                        // to test for emptiness, because both notifications carry an empty
                        // NameEntity.
                        deletedElements = deletedElements + deleteResult.MetadataInstanceName + @"; ";
                    }
                    else if (deleteResult.Result == UserCommentsResultEnum.CommentHaveChildrens)
                    {
                        failedToDeleteElements = failedToDeleteElements + deleteResult.MetadataInstanceName + @"; ";
                    }
                }
            }
            if (!string.IsNullOrEmpty(failedToDeleteElements))
            {
                var transationResult = UserCommentsResultEnum.CommentHaveChildrens.GetDescription();
                userNotification = new UserNotification()
                {
                    NameEntity = string.Empty,
                    Message = transationResult,
                    Type = "error"
                };
                userNotifications.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(deletedElements))
            {
                var transationResult = UserCommentsResultEnum.StatusChanged.GetDescription();
                userNotification = new UserNotification()
                {
                    NameEntity = string.Empty,
                    Message = transationResult,
                    Type = "success"
                };
                userNotifications.Add(userNotification);
            }

            return Json(userNotifications);
        }

        /// <summary>
        /// Validates the given comments. CommentAlreadyValidated results are grouped into one error
        /// notification and CommentUpdated results into one success notification, with the error
        /// first. Unlike deletion, the joined item names are sent in NameEntity.
        /// </summary>
        public IActionResult UserCommentsValidation(List<long> userCommentsId)
        {
            var userNotifications = new List<UserNotification>();
            UserNotification userNotification = null;
            string validatedElements = string.Empty;
            string failedValidatedElements = string.Empty;

            _userCommentsManagementService.SetContext(MetadataConsultationModes.Online, ActiveUserRightsProvider.GetNavigationRights());

            var validationResults = _userCommentsManagementService.Validation(userCommentsId, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"), NavigationContextManager);

            var transationResult = string.Empty;

            foreach (var validationResult in validationResults)
            {
                // As in deletion, results with an empty item name are ignored.
                if (!string.IsNullOrEmpty(validationResult.MetadataInstanceName))
                {
                    if (validationResult.Result == UserCommentsResultEnum.CommentAlreadyValidated)
                    {
                        failedValidatedElements = failedValidatedElements + validationResult.MetadataInstanceName + @"; ";
                    }
                    else if (validationResult.Result == UserCommentsResultEnum.CommentUpdated)
                    {
                        validatedElements = validatedElements + validationResult.MetadataInstanceName + @"; ";
                    }
                }
            }

            if (!string.IsNullOrEmpty(failedValidatedElements))
            {
                transationResult = UserCommentsResultEnum.CommentAlreadyValidated.GetDescription();
                userNotification = new UserNotification()
                {
                    NameEntity = failedValidatedElements.TrimEnd(';'),
                    Message = transationResult,
                    Type = "error"
                };
                userNotifications.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(validatedElements))
            {
                transationResult = UserCommentsResultEnum.CommentUpdated.GetDescription();
                userNotification = new UserNotification()
                {
                    NameEntity = validatedElements.TrimEnd(';'),
                    Message = transationResult,
                    Type = "success"
                };
                userNotifications.Add(userNotification);
            }

            return Json(userNotifications);
        }

        /// <summary>
        /// Builds the list model from at most count comments. The input may hold one extra row,
        /// which is used only to set HaveMoreComments.
        /// </summary>
        private UserCommentsListViewModel GenerateListUserCommentsModel(IEnumerable<UserComment> comments, int count, long? filterByCommentId)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var navigationContextManager = NavigationContextManager;
            var paginatedCommentList = new UserCommentsListViewModel();

            // The comments are turned into an array for indexed access inside the loop.
            UserComment[] userComments = comments.ToArray();

            List<long> metadataInstanceIds = comments.Where(uc => uc.MetadataId.HasValue)
                .Select(uc => uc.MetadataId!.Value)
                .ToList();

            // All referenced items are fetched in one call and keyed by id, so the loop needs no
            // query per comment to find a comment's item.
            Dictionary<long?, MetadataInstance> metadataInstances = _metadataInstanceService
                .GetByIdsFromDataBase(metadataInstanceIds)
                .ToDictionary(m => m.Id);

            int totalComments = userComments.Length;
            // Min keeps the loop within the rows actually returned when there are fewer than
            // count.
            int numberOfCommentsToShow = System.Math.Min(count, totalComments);

            for (int i = 0; i < numberOfCommentsToShow; i++)
            {
                // The item stays null when a comment has no item id or its item was not loaded.
                MetadataInstance? metadataInstance = null;
                if (userComments[i].MetadataId.HasValue)
                {
                    metadataInstances.TryGetValue(userComments[i].MetadataId, out metadataInstance);
                }
                // Rights are resolved for each comment on its own, with its item, which may be
                // null.
                UserCommentsRight userCommentRight = _userCommentsRightService.GetRightForCommentOfUser(userComments[i], metadataInstance, navigationRights, navigationContextManager);
                UserComment userComment = userComments[i];

                var userCommentsViewModel = new UserCommentViewModel(UITranslationProvider, _userService, _tagTransformationManager, ActiveUserRightsProvider, _dataTypeService);
                userCommentsViewModel.SetContext();
                // UsedByHistory is true whenever a filter id was supplied, as in GetComments with
                // a filter or in GetComment.
                userCommentsViewModel.UsedByHistory = filterByCommentId.HasValue;
                userCommentsViewModel.Load(userComment, userCommentRight, null, DataUsageEnum.ForDxContentDisplay);

                // An avatar is set only when the comment has a creator id and that user is found.
                // Otherwise CreateUserAvatar keeps its default.
                if (userComment.CreationUserId != null)
                {
                    var user = _userService.GetById(userComment.CreationUserId!.Value);
                    if (user != null)
                    {
                        var userPicture = _userPictureService.GetForUser(user, UserPicturePredefinedFormats.Medium);
                        userCommentsViewModel.CreateUserAvatar = userPicture;
                    }

                }

                // A stored AnswersCount is used when present. Otherwise a count query runs for
                // this comment, which requires its Id to have a value.
                userCommentsViewModel.CountResponse = userComment.AnswersCount ?? _userCommentService.CountAnswers(userComment.Id!.Value);
                userCommentsViewModel.HaveResponse = userCommentsViewModel.CountResponse > 0;

                paginatedCommentList.Comments.Add(userCommentsViewModel);
            }

            // Example: count 10 with 11 rows fetched gives true; 7 rows gives false.
            paginatedCommentList.HaveMoreComments = (totalComments > count);
            return paginatedCommentList;
        }

    }
}
