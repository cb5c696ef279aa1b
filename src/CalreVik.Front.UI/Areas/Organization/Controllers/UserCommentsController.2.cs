/*
 * Serves the user-comment management pages of the Organization area: the list page, the history
 * and answer partial views, a JSON grid feed of comments, and a popin editor that saves and
 * reports the result as notifications. Each action first calls SetContext on the comments
 * management service with all consultation modes and the current user's navigation rights, then
 * loads comments through the comment or management service. The grid feed joins comments with
 * their metadata instances and keeps only those the user's domain, role and metadata-type rights
 * cover. Responses are Razor views, partial views or JSON for the Kendo grid and notification
 * display.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Organization.Models.UserComments;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Organization.Controllers;

/// <summary>
/// Access to every action needs the user-comments management feature; only the list page also
/// carries an explicit authentication requirement.
/// </summary>
[Area("Organization")]
[FeatureRequirement("Management_UserCommentsManagement")]
public class UserCommentsController : CalreVikControllerBase
{
    private readonly IUserCommentService _userCommentService;
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly CalreVik.BLL.Core.Services.Abstractions.IUserService _userService;
    private readonly IUserCommentsManagementService _userCommentsManagementService;
    private readonly ITagTransformationManager _tagTransformationManager;

    /// <summary>
    /// The dependencies are kept for the controller's lifetime: comment lookups, metadata loading,
    /// user data and tag transformation for the view models, and the management service for
    /// filtering and updates.
    /// </summary>
    public UserCommentsController(IUserCommentService userCommentService, IMetadataInstanceService metadataInstanceService, CalreVik.BLL.Core.Services.Abstractions.IUserService userService, IUserCommentsManagementService userCommentsManagementService, ITagTransformationManager tagTransformationManager)
    {
        this._userCommentService = userCommentService;
        this._metadataInstanceService = metadataInstanceService;
        this._userService = userService;
        this._userCommentsManagementService = userCommentsManagementService;
        this._tagTransformationManager = tagTransformationManager;
    }

    public IActionResult Index()
    {
        // The bare area entry point has no page of its own and sends the browser to the list page.
        return RedirectToAction("UserCommentsList");
    }

    [RequireAuthentication]
    public IActionResult UserCommentsList()
    {
        this._userCommentsManagementService.SetContext(MetadataConsultationModes.All, ActiveUserRightsProvider.GetNavigationRights(false));
        // The list page only needs layout settings, because its grid fetches rows separately from
        // GetComments.
        CalreVikViewModelBase calreVikViewModelBase = new CalreVikViewModelBase()
        {
            AreaLabel = "Organization",
            ControllerLabel = "UserComments",
            ActionLabel = "UserCommentsList",
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            ActiveActionTracking = true,
            ActionTrackingContext = "Management"
        };
        return View("~/Areas/Organization/Views/UserComments/UserCommentsList.cshtml", calreVikViewModelBase);
    }

    public IActionResult UserCommentsHistory(long userCommentId)
    {
        this._userCommentsManagementService.SetContext(MetadataConsultationModes.All, ActiveUserRightsProvider.GetNavigationRights(false));
        UserComment byId = this._userCommentService.GetById(userCommentId, true);
        if (byId == null)
        {
            return null;
        }

        // The history summary receives the comment's metadata id and the requested comment id as a
        // filter, so the partial view gets both scopes.
        UserCommentsHistoryViewModel userCommentsHistoryViewModel = new UserCommentsHistoryViewModel()
        {
            MetadataId = byId.MetadataId,
            CommentFilterId = new long?(userCommentId)
        };
        return PartialView("_UserComentsHistorySummary", userCommentsHistoryViewModel);
    }

    public IActionResult GetComments([DataSourceRequest] DataSourceRequest request)
    {
        INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
        this._userCommentsManagementService.SetContext(MetadataConsultationModes.All, navigationRights);
        List<UserCommentsGridViewModel> userCommentsGridViewModels = new List<UserCommentsGridViewModel>();
        // The management service narrows the comments to the user's accessible domains before any
        // metadata is loaded.
        IEnumerable<UserComment> userComments = this._userCommentsManagementService.FilterByAccessibleDomain(navigationRights, NavigationContextManager.User);
        // Only distinct metadata ids are requested, so comments sharing a metadata instance cause
        // a single load for it.
        List<long> list = userComments.Where<UserComment>((UserComment c) => c.MetadataId.HasValue).Select<UserComment, long>((UserComment c) => c.MetadataId.Value).Distinct<long>().ToList<long>();
        // Keys are nullable so that a comment's MetadataId can be used directly for lookups; an id
        // with no returned instance is simply absent from the map.
        Dictionary<long?, MetadataInstance> metadataInstances = this._metadataInstanceService.GetByIdsFromDataBase(list, true).ToDictionary<MetadataInstance, long?>((MetadataInstance m) => m.Id);
        INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights(false);
        // The role ids are copied once so the per-rights-entry check below does not re-read the
        // navigation context.
        List<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList<long>();
        foreach (UserComment userComment in userComments)
        {
            UserCommentsGridViewModel userCommentsGridViewModel = new UserCommentsGridViewModel(this.UITranslationProvider, this._userService, this._tagTransformationManager, ActiveUserRightsProvider.GetNavigationRights(false), this.NavigationContextManager);
            // A comment is kept only when its metadata instance was loaded and some rights entry
            // has the instance's domain, a role among the selected roles and the instance's
            // metadata type; anything else is skipped.
            if (!(userComment.MetadataId.HasValue && metadataInstances.ContainsKey(userComment.MetadataId) && rightsCache.AllUserDomainRoleMetadataRights.Any<DomainRoleMetadataRights>((DomainRoleMetadataRights drmr) => {
                long? domainId = metadataInstances[userComment.MetadataId].GetDomainId();
                long? nullable = drmr.DomainId;
                // Nullable equality is spelled out: domain 5 vs rights 5 matches, 5 vs null gives
                // 5 == 0 and fails, null vs null gives 0 == 0 with both HasValue false and
                // matches.
                if (domainId.GetValueOrDefault() == nullable.GetValueOrDefault() & domainId.HasValue == nullable.HasValue)
                {
                    // When the rights entry's role is not selected the entry fails regardless of
                    // metadata type.
                    return (!selectedRoleIds.Contains(drmr.RoleId.Value)
? false
: metadataInstances[userComment.MetadataId].MetadataTypeId == drmr.MetadataTypeId);
                }
                return false;                
            })))
            {
                continue;
            }

            // An instance that passed the rights check is still guarded before its labels are
            // read.
            if (metadataInstances[userComment.MetadataId] != null)
            {
                userCommentsGridViewModel.MainLabelMetadataInstance = metadataInstances[userComment.MetadataId].GetMainLabel(null);
                userCommentsGridViewModel.MetadataType = metadataInstances[userComment.MetadataId].MetadataType.GetLabel(); 
                // Labels are filled from the metadata instance first, then Load fills the
                // remaining columns from the comment itself.
                userCommentsGridViewModel.Load(userComment, this.NavigationContextManager);
                userCommentsGridViewModels.Add(userCommentsGridViewModel);
            }
        }
        // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
        // already rights-filtered list in memory.
        return this.Json(userCommentsGridViewModels.ToDataSourceResult(request));
    }

    [HttpGet]
    public IActionResult AnswerComments(long userCommentId)
    {
        this._userCommentsManagementService.SetContext(MetadataConsultationModes.All, ActiveUserRightsProvider.GetNavigationRights(false));
        UserComment byId = this._userCommentService.GetById(userCommentId, true);
        if (byId == null)
        {
            return null;
        }
        // The new answer takes the original comment as its parent and reuses its metadata instance
        // and association, so the reply attaches to the same target.
        UserCommentsAnswerInPopinModel userCommentsAnswerInPopinModel = new UserCommentsAnswerInPopinModel()
        {
            MetadataInstanceId = byId.MetadataId,
            AssociationId = byId.AssociationId,
            ParentId = byId.Id.Value
        };
        return PartialView("_UserCommentsAnswerInPopin", userCommentsAnswerInPopinModel);
    }

    [HttpGet]
    public IActionResult UserCommentEditInPopin(long userCommentId)
    {
        this._userCommentsManagementService.SetContext(MetadataConsultationModes.All, ActiveUserRightsProvider.GetNavigationRights(false));
        UserComment byId = this._userCommentService.GetById(userCommentId, true);
        UserCommentEditInPopinViewModel userCommentEditInPopinViewModel = new UserCommentEditInPopinViewModel();
        // The current user's id is handed to the model so its loading can depend on who is
        // editing.
        userCommentEditInPopinViewModel.Load(byId, this._tagTransformationManager, NavigationContextManager.UserId);
        return PartialView("~/Areas/Organization/Views/UserComments/_UserCommentEditInPopin.cshtml", userCommentEditInPopinViewModel);
    }

    [HttpPost]
    public IActionResult UserCommentEditInPopin(UserCommentEditInPopinViewModel userCommentEditInPopinViewModel)
    {
        this._userCommentsManagementService.SetContext(MetadataConsultationModes.All, ActiveUserRightsProvider.GetNavigationRights(false));
        List<UserNotification> userNotifications = new List<UserNotification>();
        UserNotification userNotification = null;
        // The posted popin model goes straight to the management service, which performs the
        // update and returns the outcome with the target's names.
        UserCommentsResult userCommentsResult = this._userCommentsManagementService.Update(userCommentEditInPopinViewModel, NavigationContextManager.User, NavigationContextManager, null);
        string str = string.Empty;
        // The notification names the metadata instance when one is reported, otherwise the
        // association; for example an empty instance name with association "X" yields "X".
        if (!string.IsNullOrEmpty(userCommentsResult.MetadataInstanceName))
        {
            str = userCommentsResult.MetadataInstanceName;
        }
        else
        {
            str = userCommentsResult.AssociationName;
        }
        // The message shown to the user is the description text of the result enum value, shared
        // by both branches.
        string description = EnumTools.GetDescription(userCommentsResult.Result);
        if (userCommentsResult.Result == UserCommentsResultEnum.Failure)
        {
            userNotification = new UserNotification()
            {
                NameEntity = str,
                Message = description,
                Type = "error"
            };
        }
        else if (userCommentsResult.Result == UserCommentsResultEnum.Success)
        {
            userNotification = new UserNotification()
            {
                NameEntity = str,
                Message = description,
                Type = "success"
            };
        }
        userNotifications.Add(userNotification);
        // The client receives a list with a single notification whose type tells it to show an
        // error or a success message.
        return this.Json(userNotifications);
    }
}
