/*
 * Backs three actions of the metadata editing form in the Common area: a duplicate check before
 * saving, a partial refresh of the field editor, and a filtered domain list for a drop-down. Each
 * action reads the user's navigation rights from ActiveUserRightsProvider and the selected roles
 * from NavigationContextManager. It then loads the metadata type, either by id or through an
 * existing instance. The refresh action sets up a request-scoped evaluator and hands it to
 * DefineModelForRefreshForm. That method picks a role-filtered structure and one of two InnerLoad
 * overloads.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using System.Globalization;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Core.Entities.Domains;

#endregion

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// The services used here without declaration (rights provider, metadata services, navigation
    /// context) are inherited, and the base class receives both constructor arguments.
    /// </summary>
    [Area("Common")]
    public class CommonMetadataController : MetadataInstanceActionControllerBase
    {
        /// <summary>
        /// The constructor of the Common Metadata controller.<br />
        /// </summary>
        public CommonMetadataController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory) : base(fieldValueEvaluator, fieldValueFactory)
        {
        }

        /// <summary>
        /// Check if metadata form has duplicates before saving.
        /// </summary>
        [HttpPost]
        public IActionResult CheckDuplicateMetadata(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            // Rights are read first because the URL provider context below needs the portal and
            // advanced-module flags.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            // Accessing Value throws InvalidOperationException when the posted model carries no
            // type id.
            var metadataType = MetadataTypeService.GetById(metadataInstanceModel.MetadataTypeId.Value);

            var fieldValueContainer = InitializeFieldValueContainer(metadataInstanceModel, metadataType);
            // The container must be filled from the posted values before SearchDuplicates, which
            // compares against this container.
            SetFieldValueCollection(metadataInstanceModel, metadataType, fieldValueContainer, UserNotificationManager, FieldValueTransformation, TagTransformationManager, true);

            // SearchDuplicates receives the URL provider, so its redirection and access context is
            // set before the search.
            MetadataUrlProvider.SetContext(metadataInstanceModel.RedirectionMode, navigationRights.HavePortalAccess, navigationRights.HaveAdvancedModuleAccess);

            var viewModel = SearchDuplicates(metadataInstanceModel, fieldValueContainer, MetadataUrlProvider, metadataInstanceModel.ConsultationMode);

            // The empty JSON object tells the caller that no duplicates were found; otherwise the
            // popin HTML is returned.
            return viewModel.Duplicates.Any() ? PartialView("~/Areas/Common/Views/Metadata/_DuplicatesMetadataListPopinContent.cshtml", viewModel) : Json(new { });
        }

        /// <summary>
        /// Refresh metadata form.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataInstanceRefreshForm(long? metadataId, long? metadataTypeId, long domainId, long consultationModeId)
        {
            MetadataInstance metadataInstance = null;
            MetadataType metadataType = null;
            // An existing instance takes precedence, and its own type is used even if a different
            // metadataTypeId was posted.
            if (metadataId.HasValue)
            {
                metadataInstance = MetadataInstanceService.GetById(metadataId.Value, true, true);
                if (metadataInstance is not null)
                {
                    metadataType = metadataInstance.MetadataType;
                }
            }

            // Reached when no id was posted or no instance was found; a null metadataTypeId then
            // throws on Value.
            if (metadataType is null)
            {
                metadataType = MetadataTypeService.GetById(metadataTypeId.Value);
            }

            // The cast does not validate the number, so an undefined id still yields an enum
            // value.
            var consultationMode = (MetadataConsultationModes)consultationModeId;
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);

            // An evaluator is resolved for this request so its consultation mode, rights and user
            // context can be set before building the model.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(consultationMode, new UserRights(rights), NavigationContextManager.User);

            var viewModel = DefineModelForRefreshForm(metadataInstance, metadataType, fieldValueEvaluator, domainId, consultationMode);

            return PartialView("~/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml", viewModel);
        }

        /// <summary>
        /// With no verb attribute, this action answers any HTTP method. It returns id/label pairs
        /// for domains where the user holds a currently selected role and that are selectable for
        /// creation or transfer.
        /// </summary>
        public IActionResult GetDomainsForEdition(string text, long? metadataTypeId)
        {
            var labelsAndIds = new List<DropDownListViewModel>();
            var domains = new List<Domain>();

            // Invariant culture with OrdinalIgnoreCase makes the text filter a case-insensitive
            // substring match.
            var compare = CultureInfo.InvariantCulture.CompareInfo;

            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            // Throws on Value if any owned role/domain pair has a null role or domain id.
            var domainIds = UserSecurityService.GetOwnedRoleAndDomains(NavigationContextManager.User).Where(rd => selectedRoles.Contains(rd.RoleId.Value)).Select(rd => rd.DomainId.Value).ToList();

            // When no selected role applies, the result is an empty JSON array and the metadata
            // type id is not needed.
            if (domainIds.Any())
            {
                var rights = ActiveUserRightsProvider.GetNavigationRights(false);
                // Keeps only the owned domain ids that DomainService also returns.
                var visibleDomains = DomainService.GetAllOrdered().Where(x => x.Id.HasValue && domainIds.Contains(x.Id.Value)).Select(vd => vd.Id.Value).ToList();

                //For edition mode
                var metadataType = MetadataTypeService.GetById(metadataTypeId.GetValueOrThrow("Unable to resolve metadata type Id"));
                var metadataStructure = MetadataStructureService.GetMetadataStructure(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible));
                var mandatoryCategoryIds = metadataStructure.FieldCategories.Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory && x.Fields.Any(f => f.IsMandatory)).Select(fc => fc.FieldCategory.Id.Value).ToList();
                // The selectable domains depend on the visible structure and rights, then are
                // narrowed to the user's visible domains.
                domains = LoadDomainSelectableForTransferOrCreation(metadataStructure, rights).Where(d => visibleDomains.Contains(d.Id.Value)).ToList();
            }

            foreach (var domain in domains)
            {
                labelsAndIds.Add(new DropDownListViewModel(domain.GetLabel(), domain.Id.Value, string.Empty));
            }

            if (!string.IsNullOrEmpty(text))
            {
                // For example, text "fin" keeps "Finance" and "Refinery" but drops "Sales".
                labelsAndIds = labelsAndIds.Where(p => compare.IndexOf(p.EntityLabelName, text, CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
            }

            // Sorting happens after filtering and uses the default string comparer on the label.
            labelsAndIds = labelsAndIds.OrderBy(m => m.EntityLabelName).ToList();

            return Json(labelsAndIds);
        }

        /// <summary>
        /// Define the viewmodel for the form refresh.
        /// </summary>
        private MetadataInstanceActionViewModel DefineModelForRefreshForm(MetadataInstance metadataInstance, MetadataType metadataType, IFieldValueEvaluator fieldValueEvaluator, long domainId, MetadataConsultationModes consultationMode)
        {
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);

            //Selected roles in the domain.
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            // For example, if the user holds roles 5 and 7 in domain 3 and has selected roles 5
            // and 9, then for domainId 3 roleIds is [5].
            var roleIds = rights.AllUserRoleAndDomains.Where(rd => rd.DomainId == domainId && selectedRoleIds.Contains(rd.RoleId.Value)).Select(rd => rd.RoleId.Value).ToList();

            var structureParameters = new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible);
            // The structure is restricted to what those roles may see, so an empty role list
            // narrows it to what no role grants.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(structureParameters, roleIds, true);

            var viewModel = new MetadataInstanceActionViewModel(MetadataTypeColorService, WorkflowService, PortalMenuService, fieldValueEvaluator, UriGenerator, MetadataTypePictureService, MetadataTypeManagementService, DataQualityRightService, DataQualityService, TaskRightService, UserSecurityService, ContextAccessor, MetadataInstancePictureService);
            
            if (metadataInstance is not null)
            {
                // An existing instance loads its values and rights for the given domain.
                viewModel.InnerLoad(metadataInstance, metadataStructure, roleIds, TranslationContext, UserService, rights, NavigationContextManager, consultationMode, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, ValueListChoiceService, MetadataInstanceRightAccessService, false, null, domainId);
            }
            else
            {
                //Load the ancestry beginning with the type of the metadata instance as the last item.
                var domainsRoles = rights.AllUserDomainRoleMetadataRights;
                // The ancestry covers only types the user may read in some domain; Distinct
                // removes repeats across domain and role pairs.
                var ancestry = MetadataTypeHierarchyService.GetParentAncestry(metadataType.Id.Value, domainsRoles.Where(r => r.AllowRead).Select(r => r.MetadataTypeId.Value).Distinct().ToList(), true);

                // Any node in the ancestry means the type has a readable parent, which the
                // creation form is told through hasParent.
                var hasParent = ancestry.Nodes.Any();
                viewModel.InnerLoad(metadataStructure, rights, consultationMode, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, ValueListChoiceService, NavigationContextManager.ActiveLanguage, domainId, hasParent);
            }

            if (consultationMode == MetadataConsultationModes.AdvancedModule)
            {
                // In the advanced module, the field editor is told that it is editing a metadata
                // entity.
                viewModel.FieldValuesInfos.FieldValuesInfoEntity = Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Metadata;
            }

            // A domainId of zero means no domain was posted, so the active navigation domain is
            // used instead.
            if (domainId != 0)
            {
                viewModel.DomainId = domainId;
            }

            else
            {
                viewModel.DomainId = NavigationContextManager.ActiveDomain.Id;
            }

            return viewModel;
        }
    }
}
