/*
 * Serves the organization area's user comment management screen: a full page, a JSON grid of
 * comments, and partial views for a comment's history, an answer form and an edit form. Every
 * action except Index first calls SetContext on the management service with the Portal
 * consultation mode and the caller's navigation rights. The grid action takes the comments already
 * filtered by accessible domain and loads their metadata instances in one batch. It then keeps
 * only comments whose instance matches a right held through a selected role. The edit POST sends
 * the posted model to the management service and turns the outcome into a JSON notification list.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Organization.Models.UserComments;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    /// <summary>
    /// Every action here sits behind the user comments management feature requirement.
    /// </summary>
    [Area("Organization")]
    [FeatureRequirement("Management_UserCommentsManagement")]
    public class UserCommentsController : CalreVikControllerBase
    {
        private readonly IUserCommentService _userCommentService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserService _userService;
        private readonly IUserCommentsManagementService _userCommentsManagementService;
        private readonly ITagTransformationManager _tagTransformationManager;

        public UserCommentsController(IUserCommentService userCommentService
            , IMetadataInstanceService metadataInstanceService
            , IUserService userService
            , IUserCommentsManagementService userCommentsManagementService
            , ITagTransformationManager tagTransformationManager) : base()
        {
            _userCommentService = userCommentService;
            _metadataInstanceService = metadataInstanceService;
            _userService = userService;
            _userCommentsManagementService = userCommentsManagementService;
            _tagTransformationManager = tagTransformationManager;
        }

        /// <summary>
        /// Has no view of its own and only redirects to the list page.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("UserCommentsList");
        }

        [RequireAuthentication]
        public IActionResult UserCommentsList()
        {
            // Sets the service context before any other work, as every action except Index does.
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());

            var model = new CalreVikViewModelBase(ContextAccessor)
            {
                AreaLabel = "Organization",
                ControllerLabel = "UserComments",
                ActionLabel = "UserCommentsList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Management"
            };

            return View("~/Areas/Organization/Views/UserComments/UserCommentsList.cshtml", model);
        }

        public IActionResult UserCommentsHistory(long userCommentId)
        {
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());

            UserComment userComment = _userCommentService.GetById(userCommentId);
            // An unknown comment id returns null instead of a partial view.
            if (userComment == null)
                return null;

            UserCommentsHistoryViewModel userCommentsHistoryViewModel = new UserCommentsHistoryViewModel();
            userCommentsHistoryViewModel.MetadataId = userComment.MetadataId;
            // The history is keyed by the comment's metadata, and the requested comment id is
            // passed along as a filter value.
            userCommentsHistoryViewModel.CommentFilterId = userCommentId;

            return PartialView("_UserComentsHistorySummary", userCommentsHistoryViewModel);
        }

        public IActionResult GetComments([DataSourceRequest] DataSourceRequest request)
        {
            INavigationRightsCache navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();

            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, navigationRightsCache);

            List<UserCommentsGridViewModel> userCommentsGridViewModels = new List<UserCommentsGridViewModel>();

            // This is a first filter by accessible domain; the loop below also checks role and
            // metadata type rights.
            IEnumerable<UserComment> userComments = _userCommentsManagementService.FilterByAccessibleDomain(navigationRightsCache, NavigationContextManager.User);

            // Comments without metadata are skipped, and Distinct means each instance is fetched
            // only once. For example, comments on metadata 5, 5 and 9, plus one with none, give
            // the ids [5, 9].
            List <long> metadataIds = userComments.Where(c => c.MetadataId != null).Select(c => c.MetadataId.Value).Distinct().ToList();

            // The dictionary is keyed by long? so the nullable MetadataId can be used directly for
            // lookups. ToDictionary throws if the service returns the same Id twice.
            Dictionary<long?, MetadataInstance> metadataInstances
                = _metadataInstanceService.GetByIdsFromDataBase(metadataIds).ToDictionary(m => m.Id);

            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // The selected role ids are materialized once, so Contains inside the loop does not
            // re-enumerate the source.
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

            // Sélection des commentaires suivant les droits de l'utilisateur
            foreach (UserComment userComment in userComments)
            {
                // A grid item is built for every comment, but it is added to the result only if
                // the check below passes.
                UserCommentsGridViewModel newGridItem = new UserCommentsGridViewModel(this.UITranslationProvider, _userService, _tagTransformationManager, this.ActiveUserRightsProvider.GetNavigationRights(), this.NavigationContextManager, this.UserPictureService);

                // métadonnée accessible par l'utilisateur
                if (userComment.MetadataId != null && metadataInstances.ContainsKey(userComment.MetadataId)
                    && navigationRights.AllUserDomainRoleMetadataRights.Any(drmr =>
                    metadataInstances[userComment.MetadataId].GetDomainId() == drmr.DomainId
                    && selectedRoleIds.Contains(drmr.RoleId.Value)
                    && metadataInstances[userComment.MetadataId].MetadataTypeId == drmr.MetadataTypeId)
                )
                {
                    var metadataInstance = metadataInstances[userComment.MetadataId];
                    // Guards against the dictionary holding a null value for this id.
                    if (metadataInstance != null)
                    {
                        // The labels are set before Load, which also receives the comment and the
                        // navigation context.
                        newGridItem.MainLabelMetadataInstance = metadataInstance.GetMainLabel();
                        newGridItem.MetadataType = metadataInstance.MetadataType.GetLabel();

                        newGridItem.Load(userComment, this.NavigationContextManager);

                        userCommentsGridViewModels.Add(newGridItem);
                    }
                }
            }

            // Kendo paging, sorting and filtering run in memory on the rows that were kept.
            return Json(userCommentsGridViewModels.ToDataSourceResult(request));
        }

        [HttpGet]
        public IActionResult AnswerComments(long userCommentId)
        {
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());

            UserComment userComment = _userCommentService.GetById(userCommentId);
            // As in the history action, an unknown comment returns null.
            if (userComment == null)
                return null;

            UserCommentsAnswerInPopinModel userCommentsAnswerInPopinModel = new UserCommentsAnswerInPopinModel();
            userCommentsAnswerInPopinModel.MetadataInstanceId = userComment.MetadataId;
            userCommentsAnswerInPopinModel.AssociationId = userComment.AssociationId;
            // The answer's parent is the comment being answered. The cast throws if the comment
            // has no Id.
            userCommentsAnswerInPopinModel.ParentId = (long)userComment.Id;

            return PartialView("_UserCommentsAnswerInPopin", userCommentsAnswerInPopinModel);
        }

        [HttpGet]
        public IActionResult UserCommentEditInPopin(long userCommentId)
        {
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());

            UserComment userComment = _userCommentService.GetById(userCommentId);

            var userCommentEditInPopinViewModel = new UserCommentEditInPopinViewModel();
            // Load receives the current user's id along with the tag transformation manager.
            userCommentEditInPopinViewModel.Load(userComment, this._tagTransformationManager, this.NavigationContextManager.UserId);

            return PartialView("~/Areas/Organization/Views/UserComments/_UserCommentEditInPopin.cshtml", userCommentEditInPopinViewModel);
        }

        [HttpPost]
        public IActionResult UserCommentEditInPopin(UserCommentEditInPopinViewModel userCommentEditInPopinViewModel)
        {
            // Mettre à jour le commentaire
            _userCommentsManagementService.SetContext(MetadataConsultationModes.Portal, ActiveUserRightsProvider.GetNavigationRights());

            List<UserNotification> userNotifications = new List<UserNotification>();
            UserNotification userNotification = null;

            // The updated comment is taken from the posted model. The last argument is passed as
            // null.
            var updateResult = _userCommentsManagementService.Update(userCommentEditInPopinViewModel, NavigationContextManager.User, NavigationContextManager, null);

            // The notification is named after the metadata instance when it has a name, and after
            // the association otherwise.
            var nameEntity = string.Empty;
            if (!string.IsNullOrEmpty(updateResult.MetadataInstanceName))
            {
                nameEntity = updateResult.MetadataInstanceName;
            }
            else
            {
                nameEntity = updateResult.AssociationName;
            }

            // The message text is the description attached to the result enum value.
            var messageResultEnum = EnumTools.GetDescription(updateResult.Result);
            // Only Error and UpdateSuccess build a notification. Any other result leaves
            // userNotification null, and that null is still added to the list.
            if (updateResult.Result == UserCommentsResultEnum.Error)
            {
                userNotification = new UserNotification() { NameEntity = nameEntity, Message = messageResultEnum, Type = "error" };
            }
            else if (updateResult.Result == UserCommentsResultEnum.UpdateSuccess)
            {
                userNotification = new UserNotification() { NameEntity = nameEntity, Message = messageResultEnum, Type = "success" };
            }

            userNotifications.Add(userNotification);

            // The response is always a JSON array with exactly one entry.
            return Json(userNotifications);
        }
    }
}
