/*
 * Serves the portal's comment endpoints as JSON: paged lists of comments and replies, a single
 * comment, saving, and bulk deletion. Each action first sets the management service context to
 * portal mode with the current navigation rights, then queries the comment service. Listings ask
 * for one row more than the page size and pass the rows to GenerateListUserCommentsModel. That
 * method loads the referenced items in one query, works out the user's right for each shown
 * comment and maps it through MapToUserCommentViewModel. The mapper recurses into each comment's
 * Responses collection, which GetComments fills with a first page of answers before mapping. Save
 * and delete turn service result codes into success or error notifications.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;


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
        /// <summary>
        /// Every action calls SetContext on this service first, so portal mode and the current
        /// rights are in place before any query or update runs.
        /// </summary>
        private readonly IUserCommentsManagementService _userCommentsManagementService;
        private readonly IUserPictureService _userPictureService;

        public UserCommentsController(IUserCommentService userCommentService, IUserService userService, 
            IUserCommentsManagementService userCommentsManagementService, IUserPictureService userPictureService, 
            IUserCommentsRightService userCommentsRightService, ITagTransformationManager tagTransformationManager, 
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

        public IActionResult GetResponse(long? metadataId, int start, int count, long? filterByCommentId)
        {
            
            // The answers are looked up by metadataId, and because .Value is read, a request
            // without it throws before anything is loaded.
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());
            // count + 1 rows are fetched so HaveMoreComments can be set; with count 10, 11 rows
            // are requested and at most 10 are shown.
            var response = _userCommentService.GetAnswers(metadataId.Value, new Framework.Criteria.Criteria.PaginationCriteria(start, count + 1));
            var model = GenerateListUserCommentsModel(response, count, filterByCommentId);
            model.Parent = metadataId;
            // The next page starts after the rows just shown, e.g. start 20 and count 10 gives 30.
            model.Start = count + start;
            return Json(model);
        }


        public IActionResult GetComments(long? metadataId, long? associationId, int start, int count, long? filterByCommentId, bool forPortal)
        {
            var navRight = ActiveUserRightsProvider.GetNavigationRights();
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, navRight);
            UserComment? filterByComment = null;
            // When a filter id is given, that comment's creation time becomes the lower creation
            // bound of the listing; if the comment is not found, the bound stays null.
            if (filterByCommentId.HasValue)
            {
                filterByComment = _userCommentService.GetById(filterByCommentId.Value);
            }
            // Only top-level comments are listed here, with one extra row included for the
            // more-pages check.
            var comments = _userCommentService.GetForMetadataOrAssociation(metadataId: metadataId, associationId: associationId, minimalCreationDate: filterByComment?.CreationTime, maximalCreationTime: null, onlyTopLevel: true, paginationCriteria: new Framework.Criteria.Criteria.PaginationCriteria(start, count + 1));
            // Each listed comment gets up to count of its answers, from offset 0, added to
            // Responses; the mapper later counts and renders these, and the extra row gets its
            // answers loaded even though it is not shown.
            foreach (var comment in comments)
            {
                // The context is set again before each answers query, using freshly read rights.
                _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());
                comment.Responses.AddRange(_userCommentService.GetAnswers((long)comment.Id!, new Framework.Criteria.Criteria.PaginationCriteria(0, count)));
            }
            var model = GenerateListUserCommentsModel(comments, count, filterByCommentId);

            model.Start = count + start;
            // Only early unfiltered pages are marked top level: start 0 with no filter sets the
            // flag, while start 10 or any filter leaves it false.
            if (start < 10 && !filterByCommentId.HasValue)
            {
                model.IsTopLevel = true;
            }
            // The feature must exist and carry an id, or this line throws.
            var rightPostId = _applicationFeatureService.GetByInternalName("FunctionalityAccess_PostUserComments").Id!.Value;
            // Posting needs metadataId, so a request by association alone never gets the posting
            // right.
            model.RightPost = metadataId.HasValue && _userCommentsRightService.UserHasRight(metadataId.Value, navRight, rightPostId, forPortal);
            return Json(model);
        }

        public IActionResult GetComment(long userCommentId)
        {
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());
            var comments = new List<UserComment>();
            var model = new UserCommentsListViewModel();
            var comment = _userCommentService.GetById(userCommentId);
            if (comment != null)
            {
                comments.Add(comment);
                // Passing the list size as count shows exactly this one comment and leaves
                // HaveMoreComments false.
                model = GenerateListUserCommentsModel(comments, comments.Count, filterByCommentId: comment.Id!.Value);
                model.IsTopLevel = false;
            }
            return Json(model);
        }
        public IActionResult SaveComment(UserCommentPostViewModel userCommentPost)
        {
            List<UserNotification>? userNotifications = new List<UserNotification>();
            UserNotification? userNotification = null;

            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());


            var result = _userCommentsManagementService.Update(userCommentPost, NavigationContextManager.User, NavigationContextManager); 

            // The description of the result code becomes the message shown to the user.
            var message = EnumTools.GetDescription(result.Result);
            var entityName = result.MetadataInstanceName ?? "";
            // Only AddSuccess and UpdateSuccess count as success.
            if (result.Result == UserCommentsResultEnum.AddSuccess || result.Result == UserCommentsResultEnum.UpdateSuccess)
            {
                userNotification = new UserNotification() { NameEntity = entityName, Message = message, Type = "success" };
            }
            else if (result.Result == UserCommentsResultEnum.Error || result.Result == UserCommentsResultEnum.AddError || result.Result == UserCommentsResultEnum.UpdateError)
            {
                userNotification = new UserNotification() { NameEntity = entityName, Message = message, Type = "error" };
            }
            else if (result.Result == UserCommentsResultEnum.NotRight)
            {
                userNotification = new UserNotification() { NameEntity = "Error Right Access", Message = "Error Right Access", Type = "error" };
            }
            // Any other result code leaves the notification null, and that null is still sent in
            // the list.
            userNotifications.Add(userNotification!);
            return Json(userNotifications);
        }

        public IActionResult UserCommentsDeletion(List<long> userCommentsId)
        {
            List<UserNotification>? userNotifications = new List<UserNotification>();
            UserNotification? userNotification = null;
            string deleteFailedMessage = string.Empty;
            string deleteSucceededMessage = string.Empty;

            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());

            // The acting user id must resolve, or this throws before anything is deleted.
            var results = _userCommentsManagementService.Delete(userCommentsId, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"), NavigationContextManager);

            foreach (var result in results)
            {
                // Results without an item name fall into neither group and produce no
                // notification.
                if (!string.IsNullOrEmpty(result.MetadataInstanceName))
                {
                    if (result.Result == UserCommentsResultEnum.DeleteError)
                    {
                        deleteFailedMessage += result.MetadataInstanceName + "; ";
                    }
                    else if (result.Result == UserCommentsResultEnum.DeleteSuccess)
                    {
                        deleteSucceededMessage += result.MetadataInstanceName + "; ";
                    }
                }
            }

            // At most one error and one success notification are sent, error first, and neither
            // names the items; if no result has a name, the list is empty.
            if (!string.IsNullOrEmpty(deleteFailedMessage))
            {
                var message = EnumTools.GetDescription(UserCommentsResultEnum.DeleteError);
                userNotification = new UserNotification() { NameEntity = string.Empty, Message = message, Type = "error" };
                userNotifications.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(deleteSucceededMessage))
            {
                var message = EnumTools.GetDescription(UserCommentsResultEnum.DeleteSuccess);
                userNotification = new UserNotification() { NameEntity = string.Empty, Message = message, Type = "success" };
                userNotifications.Add(userNotification);
            }

            return Json(userNotifications);
        }

        private UserCommentsListViewModel GenerateListUserCommentsModel(IEnumerable<UserComment> comments, int count, long? filterByCommentId)
        {
            var rightsForUser = ActiveUserRightsProvider.GetNavigationRights();
            var listViewModel = new UserCommentsListViewModel();
            var listComments = comments.ToArray();
            // Item ids from all fetched rows, the extra one included, are loaded in a single query
            // and indexed by id.
            var metadataIds = comments.Where(uc => uc.MetadataId.HasValue).Select(uc => uc.MetadataId!.Value).ToList();
            var instanceMetadatas = _metadataInstanceService.GetByIdsFromDataBase(metadataIds).ToDictionary(m => m.Id);
            int count_comments = listComments.Length;
            // A missing Referer header gives an empty string, so fromOrganization is false; it is
            // true only when the request came from the organization comment list page, and then
            // action buttons are hidden on every mapped comment and reply.
            string urlReferer = Request.Headers["Referer"].ToString();
            bool fromOrganization = urlReferer.Contains("/Organization/UserComments/UserCommentsList");
            for (int i = 0; i < Math.Min(count, count_comments); i++)
            {
                // The item is null when the comment has no item id or its item was not returned;
                // it is still passed on to the right service and to the mapper.
                var instanceMetadata = listComments[i].MetadataId.HasValue ? instanceMetadatas.GetValueOrDefault(listComments[i].MetadataId) : null;
                var comment = listComments[i];
                var userRight = _userCommentsRightService.GetRightForCommentOfUser(comment, instanceMetadata!, rightsForUser, NavigationContextManager);

                listViewModel.Comments.Add(MapToUserCommentViewModel(comment, userRight, instanceMetadata!, rightsForUser, fromOrganization));
            }

            // True only when more rows came back than were asked for, e.g. 11 rows for count 10.
            listViewModel.HaveMoreComments = count_comments > count;

            return listViewModel;
        }

        private UserCommentViewModel MapToUserCommentViewModel(UserComment comment, UserCommentsRight userCommentRight, MetadataInstance metadata, INavigationRightsCache navigationRights, bool fromOrganization)
        {
            var model = new UserCommentViewModel(UITranslationProvider, _userService, _tagTransformationManager, ActiveUserRightsProvider, _dataTypeService);
            model.SetContext();
         
            // The item is not passed to Load; it is kept only for working out reply rights.
            model.Load(userComment: comment, userCommentsRight: userCommentRight, metadataInstance: null, usageForReading: DataUsageEnum.ForRendering);
            model.HideActionButtons = fromOrganization;
            var userId = comment.CreationUserId;
            if (userId.HasValue)
            {
                var user = _userService.GetById(userId.Value);
                if (user != null)
                {
                    model.CreateUser = new Front.BLL.MVC.Models.UserPictureGridViewModel(user, UserPicturePredefinedFormats.Medium, UserPictureService);
                }
            }
            // The reply count is the number of loaded Responses, not a stored total, so in
            // GetComments it never exceeds count.
            model.CountResponse = comment.Responses.Count;
            model.HaveResponse = model.CountResponse > 0;

            // Replies are mapped by this same method, so nested Responses are walked to any depth.
            foreach (var response in comment.Responses)
            {
                userId = response.CreationUserId;
                // A reply by the same creator as its parent reuses the parent's right, which also
                // holds when both creator ids are null; other replies get their own right, checked
                // against the parent's item.
                var responseRight = userId == comment.CreationUserId ? userCommentRight : _userCommentsRightService.GetRightForCommentOfUser(response, metadata, navigationRights, NavigationContextManager);
                model.Responses.Add(MapToUserCommentViewModel(response, responseRight, metadata, navigationRights, fromOrganization));
            }
            return model;
        }
    }
}
