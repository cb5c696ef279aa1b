/*
 * Backs the tag administration grid: TagsList renders the page, GetAllTags feeds the Kendo grid,
 * and DeleteTags and CreateOrUpdateTag handle its edits. Reads return tags mapped to grid rows
 * together with their assignment counts. Writes go through the tag management service with the
 * current user's id and answer with notifications built from the service's result codes. Any
 * successful save or delete removes the portal menu cached in the HTTP session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Services.Tags.Results;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Session;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using NLog;
using Notification = CalreVik.Front.BLL.Notification;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.TagsCustomization;

[Area("Administration")]
[FeatureRequirement("Customization_Tag")]
public class TagsCustomizationController : CalreVikControllerBase
{
    #region Fields
    private static new readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly ITagManagementService _tagManagementService;
    private readonly ITagAssignmentService _tagAssignmentService;
    private readonly ITagService _tagService;
    private readonly ITagCategoryService _tagCategoryService;
    private readonly INavigationContextManager _navigationContextManager;
    private readonly IUITranslationProvider _translationProvider;
    private readonly IEntityTranslationProvider _entityTranslationProvider;

    #endregion

    #region Constructors

    public TagsCustomizationController(ITagManagementService tagManagementService,
        ITagAssignmentService tagAssignmentService,
        ITagService tagService,
        ITagCategoryService tagCategoryService,
        INavigationContextManager navigationContextManager,
        IUITranslationProvider translationProvider,
        IEntityTranslationProvider entityTranslationProvider)
    {
        _tagManagementService = tagManagementService;
        _tagAssignmentService = tagAssignmentService;
        _tagService = tagService;
        _tagCategoryService = tagCategoryService;
        _navigationContextManager = navigationContextManager;
        _translationProvider = translationProvider;
        _entityTranslationProvider = entityTranslationProvider;
    }

    #endregion
    #region Actions

    /// <summary>
    /// Opening the controller without an action lands on the tag list page.
    /// </summary>
    public IActionResult Index() 
    {
        return RedirectToAction("TagsList");
    }

    [RequireAuthentication]
    public IActionResult TagsList()
    {
        // The model carries only page labels and layout flags, no tag data.
        var model = new CalreVikViewModelBase()
        {
            AreaLabel = "Administration",
            ControllerLabel = "TagsCustomization",
            ActionLabel = "TagsList",
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            ActiveActionTracking = true,
            ActionTrackingContext = "Administration"
        };

        return View("TagsList", model);
    }

    /// <summary>
    /// Maps every tag to a grid row with the number of its assignments, then lets Kendo apply the
    /// grid request's paging, sorting and filtering to the result.
    /// </summary>
    public IActionResult GetAllTags([DataSourceRequest] DataSourceRequest request)
    {
        Logger.Debug("Executing GetAllTags");
        var listTag = _tagManagementService.GetAllOrdered(false).ToList();
        // The projection is lazy, so GetCountForTag runs once per tag, and only when
        // ToDataSourceResult enumerates the rows.
        var sourceDatabase = listTag.Select(m =>
            {
                var tagViewModel = new TagGridViewModel();
                tagViewModel.Load(m);
                tagViewModel.MetadataCount = _tagAssignmentService.GetCountForTag(tagViewModel.Id!.Value);
                return tagViewModel;
            });

        // This sort replaces the service's order. Because LINQ ordering is stable, tags of equal
        // priority keep the order GetAllOrdered returned.
        sourceDatabase = sourceDatabase.OrderByDescending(t => t.Priority);
        return Json(sourceDatabase.ToDataSourceResult(request));
    }

    /// <summary>
    /// Answers with a JSON list of notifications. It gives one info notice when no id is given.
    /// Otherwise it gives an error notice listing the labels that failed and a success notice
    /// listing those deleted, with labels joined by semicolons, e.g. "Red;Blue".
    /// </summary>
    [HttpPost]
    public IActionResult DeleteTags(List<long> tagIds)
    {
        var userNotificationList = new List<Notification.UserNotification>();
        var invalid = new List<string>();
        var valid = new List<string>();
        if (!tagIds.Any())
        {
            var userNotification =
                new Notification.UserNotification
                {
                    Type = "info",
                    Message = _translationProvider.GetLabel("UI.Administration.TagsList", "noTagSelectedNotification")
                };
            userNotificationList.Add(userNotification);
            return Json(userNotificationList);
        }
        var tags = _tagService.GetByIds(tagIds);
        foreach (var tag in tags)
        {
            var tagLabel = tag.GetLabel();
            // Each tag is deleted on its own, so one assigned tag does not block the others;
            // results other than DeleteError or DeleteSuccess add no notice at all.
            var result = _tagManagementService.LogicalDelete(tag, _navigationContextManager.UserId);
            if (result.Result == TagResultEnum.DeleteError)
            {
                invalid.Add(tagLabel);
            }
            if (result.Result == TagResultEnum.DeleteSuccess)
            {
                valid.Add(tagLabel);
            }
        }
        if (invalid.Any())
        {
            var userNotification =
                new Notification.UserNotification(
                    "error",
                    TagResultEnum.DeleteError.GetDescriptionFormat(),
                    string.Join(";", invalid)
                );
            userNotificationList.Add(userNotification);
        }
        if (valid.Any())
        {
            // The cached portal menu is cleared only when at least one tag was deleted, so it has
            // to be built again from current data.
            if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
            {
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            }
            
            var userNotification =
                new Notification.UserNotification(
                    "success",
                    TagResultEnum.DeleteSuccess.GetDescription(),
                    string.Join(";", valid)
                );
            userNotificationList.Add(userNotification);
        }
        return Json(userNotificationList);
    }

    /// <summary>
    /// When the bound row is present and valid, saves it. It then answers either with the row
    /// wrapped in a Kendo result, or, for AlreadyExist and the error codes, with a 200 response
    /// that carries a notification instead of row data.
    /// </summary>
    [HttpPost]
    public IActionResult CreateOrUpdateTag([DataSourceRequest] DataSourceRequest request, TagGridViewModel? tagViewModel)
    {
        // A null or invalid row skips saving; the final return then sends the row back with the
        // ModelState errors attached.
        if (tagViewModel != null && ModelState.IsValid)
        {
            var tag = new Tag(_entityTranslationProvider, _tagCategoryService)
            {
                Id = tagViewModel.Id,
                Color = tagViewModel.Color == "transparent" ? null : tagViewModel.Color,
                IsVisible = tagViewModel.IsVisible,
                PictureKey = tagViewModel.PictureKey,
                Priority = tagViewModel.Priority,
                TagCategoryId = tagViewModel.TagCategoryId
            };
            tag.SetInternalFields(tagViewModel.Label, tagViewModel.DescriptionLabel);

            var result = _tagManagementService.SaveOrUpdate(tag, _navigationContextManager.UserId);
            if (result.Result is TagResultEnum.AddSuccess or TagResultEnum.UpdateSuccess)
            {
                // Writing the saved id back lets a newly added row carry its id in the grid result
                // returned below.
                tagViewModel.Id = result.TagId!.Value;
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            }
            Notification.UserNotification? userNotification = null;
            if (result.Result == TagResultEnum.AlreadyExist)
            {
                userNotification = new Notification.UserNotification(
                    "info",
                    result.Result.GetDescriptionFormat(),
                    tagViewModel.Label
                );
                return Ok(userNotification);
            }
            // Result codes not handled here, including both successes, fall through to the grid
            // result.
            if (result.Result is TagResultEnum.AddError or TagResultEnum.UpdateError or TagResultEnum.Error)
            {
                userNotification = new Notification.UserNotification(
                    "error",
                    result.Result.GetDescriptionFormat(),
                    tagViewModel.Label
                );
                return Ok(userNotification);
            }
        }
        return Json(new[] { tagViewModel }.ToDataSourceResult(request, ModelState));
    }
    #endregion
}
