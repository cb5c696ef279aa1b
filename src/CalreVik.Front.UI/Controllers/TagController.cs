/*
 * Serves the page that lists the metadata items carrying one tag, the grid data behind it, and the
 * removal of tag assignments. Index clears the session copy of the grid rows. GetMetadata then
 * builds those rows once, keeping only items the user's selected roles may view, and reuses that
 * copy for every later paging, sorting or filtering request. DeleteTagAssignments removes only
 * assignments in domains where the user has the tag-assignment feature and clears the cached rows
 * and portal menu. It always answers with the tag's current assignment count and a notification.
 */
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Tags;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Models.Tag;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Controllers;


public class TagController : CalreVikControllerBase
{
    private readonly ITagAssignmentManagementService _tagAssignmentManagementService;
    private readonly ITagAssignmentService _tagAssignmentService;
    private readonly IMetadataUrlProvider _metadataUrlProvider;
    private readonly ITagService _tagService;
    private readonly INavigationContextManager _navigationContextManager;
    private readonly IStateService _stateService;
    private readonly IMetadataTypePictureService _metadataTypePictureService;
    private readonly IUserSecurityService _userSecurityService;

    public TagController(ITagAssignmentManagementService tagAssignmentManagementService,
        ITagAssignmentService tagAssignmentService,
        IMetadataUrlProvider metadataUrlProvider,
        ITagService tagService,
        INavigationContextManager navigationContextManager,
        IStateService stateService,
        IMetadataTypePictureService metadataTypePictureService,
        IUserSecurityService userSecurityService)
    {
        _tagAssignmentManagementService = tagAssignmentManagementService;
        _tagAssignmentService = tagAssignmentService;
        _metadataUrlProvider = metadataUrlProvider;
        _tagService = tagService;
        _navigationContextManager = navigationContextManager;
        _stateService = stateService;
        _metadataTypePictureService = metadataTypePictureService;
        _userSecurityService = userSecurityService;
    }

    [RequireAuthentication]
    public IActionResult Index(long? tagId, string breadcrumb)
    {
        // Without a tag id there is nothing to list, so the user is sent to the error page with an
        // empty breadcrumb instead of a view.
        if (tagId == null)
        {
            Logger.Error("Impossible to display metadata list for null tag");
            return RedirectToAction("Error", "Errors", new { breadcrumb = "" });
        }


        var tag = _tagService.GetById(tagId.Value);

        var model = new TaggedMetadataListViewModel
        {
            TagId = tag.Id.Value,
            TagLabel = tag.GetLabel(),
            TagDescription = tag.GetDescription(),
            Breadcrumb = breadcrumb
        };
        // The page-level flag is true when any selected role has the tag-assignment feature,
        // whatever the domain; per-row rights are worked out in GetMetadata for each item's own
        // domain.
        var roleApplicationFeatures = _userSecurityService.GetRoleApplicationFeatures(NavigationContextManager.SelectedRoleIds);

        model.HasAssignmentRights =
            roleApplicationFeatures.Any(af => af.InternalName == "FunctionalityAccess_TagAssignment");

        // The cached rows live under one session key that does not include the tag id, so dropping
        // them here is what makes the grid load this tag's rows instead of those of the tag viewed
        // before.
        ContextAccessor.RemoveFromSession(SessionKeys.TagMetadata);

        return View("TaggedMetadataList", model);
    }

    public JsonResult GetMetadata([DataSourceRequest] DataSourceRequest request, long? tagId)
    {
        if (tagId == null)
        {
            Logger.Error("Impossible to load metadata for null tag ID");
            // This answer is a bare JSON array, not the Data/Total shape that ToDataSourceResult
            // gives below.
            return Json(new List<TaggedMetadataGridViewModel>().ToList());
        }
            
        // Caches the tag-assignment feature check per domain id, so it runs once per distinct
        // domain: 10 visible items spread over 2 domains cost 2 checks, not 10.
        var domainRights = new Dictionary<long, bool>();

        var taggedMetadataGridViewModels = new List<TaggedMetadataGridViewModel>();
        var activeUserRights = ActiveUserRightsProvider.GetNavigationRights(false);
        
        var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

        if (ContextAccessor.KeyExistsInSession(SessionKeys.TagMetadata))
        {
            // Rows come from the first build of this session copy, so rights, pictures and state
            // colours stay as they were then until Index or DeleteTagAssignments removes the key.
            taggedMetadataGridViewModels = ContextAccessor.GetElementInSession<List<TaggedMetadataGridViewModel>>(SessionKeys.TagMetadata);
        }
        else
        {
            var allMetadataTyped = _tagAssignmentManagementService.GetMetadataForTagId(tagId.Value);


            // Maps state id to display colour for the loop; ToDictionary throws ArgumentException
            // if two states share an id.
            var stateColorMappings = _stateService.GetAll().ToDictionary(s => s.Id, s => s.DisplayColor);

            foreach (var metadata in allMetadataTyped)
            {
                // check the user has the rights to view the properties of the metadata item - else we do not display him
                if (activeUserRights.AllUserDomainRoleMetadataRights.Any(drmr =>
                        drmr.DomainId == metadata.GetDomainId() && selectedRoleIds.Contains((long)drmr.RoleId) &&
                        drmr.MetadataTypeId == metadata.MetadataTypeId))
                {
                    var resultItem = new TaggedMetadataGridViewModel();
                    resultItem.Load(metadata, activeUserRights, _metadataUrlProvider);

                    var domainId = metadata.GetDomainId().Value;
                    if (!domainRights.ContainsKey(domainId))
                    {
                        var hasFeature = _userSecurityService.CheckUserAccessForApplicationFeature(
                            "FunctionalityAccess_TagAssignment", metadata.GetDomainId(),
                            activeUserRights);
                        domainRights.Add(domainId, hasFeature);
                    }

                    resultItem.HasAssignmentRights = domainRights[domainId];

                    resultItem.MetadataTypePicture = _metadataTypePictureService.GetPictureFor(metadata.MetadataType);

                    // Items with no state, or with a state missing from the map, keep the row's
                    // default StateColor.
                    if (metadata.StateId != null && stateColorMappings.ContainsKey(metadata.StateId))
                    {
                        resultItem.StateColor = stateColorMappings[metadata.StateId];
                    }

                    taggedMetadataGridViewModels.Add(resultItem);
                }
            }

            // Stored even when empty, so a tag with no visible items is not queried again on the
            // next grid request.
            ContextAccessor.SetElementInSession(SessionKeys.TagMetadata, taggedMetadataGridViewModels);
        }

        // Filtering, sorting and paging run in memory over the whole cached list on every grid
        // request.
        var result = taggedMetadataGridViewModels.ToDataSourceResult(request);

        return Json(result);
    }

    [HttpPost]
    [RequireAuthentication]
    public IActionResult DeleteTagAssignments(long? tagId, List<long?> metadataIds)
    {
        // A null tag id or a null or empty id list skips deletion and falls through to the error
        // answer below.
        if (metadataIds is not null && metadataIds.Any() && tagId is not null)
        {
            try
            {
                var allTagAssignments = _tagAssignmentService.GetAllForTagId(tagId.Value, true);
                var activeUserRights = ActiveUserRightsProvider.GetNavigationRights(false);
                // An id is allowed only if that item currently carries the tag, was requested, and
                // the user has the tag-assignment feature in its domain; unlike GetMetadata, the
                // feature check runs for each item, not once per domain.
                var allowedMetadataIds = _tagAssignmentManagementService.GetMetadataForTagId(tagId.Value)
                    .Where(m => metadataIds.Contains(m.Id) && _userSecurityService.CheckUserAccessForApplicationFeature(
                        "FunctionalityAccess_TagAssignment", m.GetDomainId(), activeUserRights))
                    .Select(m => (long?)m.Id).ToList();
                // Requested ids that aren't allowed are dropped without notice, so the call still
                // reports success when, say, 3 ids are sent and only 1 assignment is deleted.
                var tagAssignmentsToDelete = allTagAssignments.Where(ta => metadataIds.Contains(ta.MetadataId) && allowedMetadataIds.Contains(ta.MetadataId)).ToList();

                foreach (var tagAssignment in tagAssignmentsToDelete)
                {
                    // Assignments are only marked here with the acting user's id; nothing is
                    // written until SaveList.
                    tagAssignment.MarkForDeletion(_navigationContextManager.UserId);
                }

                _tagAssignmentService.SaveList(tagAssignmentsToDelete);
                // Both session copies were built from the old assignments, so they are removed to
                // be rebuilt on next use.
                ContextAccessor.RemoveFromSession(SessionKeys.TagMetadata);
                if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
                {
                    ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                }

                var tagAssignmentCount = _tagAssignmentService.GetCountForTag(tagId.Value);

                var notif = new UserNotification("success",
                    UITranslationProvider.GetLabel("UI.Administration.TagsList", "deleteTagAssignmentsSuccess"));
                return Json(new { tagAssignmentCount, notif });
            }
            catch (Exception e)
            {
                Logger.Error(e);
                Logger.Error($"Impossible to delete TagAssignments for metadata with ids {string.Join(",", metadataIds ??= new List<long?>())} and tag with id {tagId}");
            }

        }
        else
        {
            Logger.Error($"Impossible to delete TagAssignments for metadata with ids {string.Join(",", metadataIds ?? new List<long?>())} and tag with id {tagId}");
        }

        {
            // Reached after a caught exception or invalid input; the count is still sent, 0 when
            // no tag id was given, keeping the same JSON shape as the success answer.
            var tagAssignmentCount = tagId.HasValue ? _tagAssignmentService.GetCountForTag(tagId.Value) : 0;

            var notif = new UserNotification("error",
                UITranslationProvider.GetLabel("UI.Administration.TagsList", "deleteTagAssignmentsError"));
            return Json(new { tagAssignmentCount, notif});
        }
    }

    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
}
