/*
 * Serves the Impact Analysis screens for metadata instances: deleting, viewing, editing, creating
 * and saving them, and picking existing instances to import. The GET and POST
 * MetadataInstanceAction form one round trip. The GET sets the shared field-value evaluator to
 * impact-analysis mode with the user's rights, checks that the instance exists and may be seen,
 * and returns either the edit view or the model as JSON. The POST prepares and validates the
 * posted model, builds its field values, and stops at a duplicate popin when matches exist;
 * otherwise it saves and redirects back to the GET. The import helpers return partial views, JSON
 * suggestion lists and an instance's before/after association keys for the client-side diagram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    /// <summary>
    /// Most services and helpers used here (the instance, type, rights, duplicate and save logic)
    /// come from MetadataInstanceActionControllerBase.
    /// </summary>
    [Area("ImpactAnalysis")]
    public class ImpactAnalysisMetadataController : MetadataInstanceActionControllerBase
    {
        public ImpactAnalysisMetadataController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory)
            : base(fieldValueEvaluator, fieldValueFactory)
        { }

        /// <summary>
        /// Deletes the instance, and its descendants when asked, then echoes it back as JSON.
        /// requirePortalRefresh is true when its type is shown in the portal menu, so the client
        /// knows to reload that menu.
        /// </summary>
        public IActionResult MetadataInstanceDelete(long metadataId, bool deleteDescendants)
        {
            var metadataInstance = MetadataInstanceService.GetById(metadataId);
            MetadataInstanceActionDelete(metadataInstance, deleteDescendants);
            return new JsonResult(new {metadataInstance, requirePortalRefresh = metadataInstance.MetadataType.ShowInPortalMenu});
        }

        [RequireAuthentication]
        public IActionResult MetadataInstanceAction(long id, bool forEditFromImpactAnalysis = false, bool requirePortalRefresh = false)
        {
            var activeRoleRights = ActiveUserRightsProvider.GetNavigationRights();
            // The evaluator's context is set before any model is built, so field values for this
            // request are evaluated in impact-analysis mode against the active role rights.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.ImpactAnalysis, new UserRights(activeRoleRights), NavigationContextManager.User);
            var metadataInstance = MetadataInstanceService.GetById(id, true, true);
            // A missing instance and a soft-deleted instance both get the same "does not exist"
            // response.
            if (metadataInstance == null || metadataInstance.IsDeleted)
            {
                return MetadataNotExist(id);
            }

            var metadataType = MetadataTypeService.GetById(metadataInstance.MetadataTypeId.Value, true, false);
            CalreVik.Front.BLL.Security.UserMetadataRights.CheckNavigationRightAccessResultEnum rightError;
            // Domain navigation is not applied to this check. A refusal returns JSON whose
            // AccessError holds the enum member's name rather than its number, e.g. the name of
            // the returned rightError value.
            if (!CheckNavigationRights(activeRoleRights, metadataInstance, applyDomainNavigation: false, accessResult: out rightError))
            {
                return new JsonResult(new {AccessError = Enum.GetName(typeof(CalreVik.Front.BLL.Security.UserMetadataRights.CheckNavigationRightAccessResultEnum), rightError)});
            }

            var model = CreateModel(metadataInstance, metadataType, activeRoleRights, MetadataConsultationModes.ImpactAnalysis, NavigationContextManager.User);
            model.ForEditionOnImpactAnalysis = forEditFromImpactAnalysis;
            // The description is cleared and the field-value entity is marked as coming from
            // Impact Analysis, so the client handles this model differently from the portal one.
            model.Description = null;
            model.FieldValuesInfos.FieldValuesInfoEntity = CalreVik.Front.BLL.FieldValues.FieldValuesInfoEntityEnum.MetadataFromImpactAnalysis;
            model.RequirePortalRefresh = requirePortalRefresh;
            // Only edit requests get the full shared edit view; plain consultation returns the
            // model as JSON for the client to render.
            if (model.ForEditionOnImpactAnalysis)
            {
                return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
            }
            else
            {
                return new JsonResult(model);
            }
        }

        /// <summary>
        /// The save path runs in a fixed order: rights and structure, model preparation,
        /// validation, field values, duplicate search, then the save. Leaving the method early at
        /// the validation or duplicate step means nothing is saved.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataInstanceAction(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            var activeRoleRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var metadataType = MetadataTypeService.GetById(metadataInstanceModel.MetadataTypeId.Value);
            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // The structure is limited to visible fields and categories for the active roles of
            // the current domain; PrepareModelForSave uses it and RedirectInvalidForm receives it
            // too.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                new CalreVik.BLL.Services.Meta.Structure.MetadataStructureParameters(
                    metadataType, true,
                    CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyVisible,
                    CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyVisible),
                activeRoleIds, true);

            // The model is given its services before PrepareModelForSave, which runs on this same
            // model right after.
            metadataInstanceModel.LoadServices(MetadataTypeManagementService, TaskRightService, DataQualityRightService, DataQualityService, UserSecurityService);

            PrepareModelForSave(metadataInstanceModel, metadataStructure, activeRoleIds, activeRoleRights);
            // DisplayFromDuplication mirrors ToDuplicate, so a redisplayed form still shows that
            // it came from a duplication.
            metadataInstanceModel.DisplayFromDuplication = metadataInstanceModel.ToDuplicate;
            var metadatatypeMenu = MetadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.Value);
            // The menu key is the internal name of the menu linked to this metadata type.
            // GetByMetadataTypeId is expected to find such a link, since its MenuId is read
            // without a null check.
            metadataInstanceModel.MenuKey = MenuService.GetById(metadatatypeMenu.MenuId).InternalName;

            if (!CheckValidationForm(metadataInstanceModel))
                return RedirectInvalidForm(metadataInstanceModel, metadataStructure, activeRoleRights);

            var fieldValueContainer = InitializeFieldValueContainer(metadataInstanceModel, metadataType);
            SetFieldValueCollection(metadataInstanceModel, metadataType, fieldValueContainer, UserNotificationManager, FieldValueTransformation, TagTransformationManager);
            // The URL provider's context must be set before SearchDuplicates, which receives the
            // provider.
            MetadataUrlProvider.SetContext(metadataInstanceModel.RedirectionMode, activeRoleRights.HavePortalAccess, activeRoleRights.HaveAdvancedModuleAccess);

            var duplicates = SearchDuplicates(metadataInstanceModel, fieldValueContainer, MetadataUrlProvider, metadataInstanceModel.ConsultationMode);
            // Any duplicate stops the save and returns the duplicates popin content instead.
            if (duplicates.Duplicates.Any())
            {
                return base.PartialView("~/Areas/Common/Views/Metadata/_DuplicatesMetadataListPopinContent.cshtml", duplicates);
            }

            var savedMetadataInstance = GenericSave(metadataInstanceModel, metadataType, fieldValueContainer, out var userNotifications);
            // After a save the browser is redirected to the GET action for the saved instance id.
            // The portal-refresh flag follows whether the type is shown in the portal menu.
            return RedirectToAction("MetadataInstanceAction", new { id = savedMetadataInstance.MetadataInstanceId, forEditionFromImpactAnalysis = false, requirePortalRefresh = metadataType.ShowInPortalMenu });
        }

        /// <summary>
        /// Builds the type-picker partial for one domain straight from the posted values, with no
        /// lookups.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataTypeList(bool isNew, bool forImport, long domainId, [ModelBinder(typeof(CustomModelBinder.LongArrayModelBinder))] List<long> metadataTypeIds)
        {
            var instanceActionViewModel = new ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport,
                IdDomain = domainId,
                MetadataTypeIdsSelectable = metadataTypeIds,
            };

            return this.PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataTypeListImpactAnalysis.cshtml", instanceActionViewModel);
        }

        [HttpPost]
        public IActionResult MetadataInstanceImport([ModelBinder(typeof(CustomModelBinder.LongArrayModelBinder))] List<long> domainIds, [ModelBinder(typeof(CustomModelBinder.LongArrayModelBinder))] List<long> metadataTypeIds)
        {
            // Import and create both use MetadataInstanceForAction and differ only in its isNew
            // and forImport flags.
            return MetadataInstanceForAction(domainIds, metadataTypeIds, false, true);
        }

        [HttpPost]
        public IActionResult MetadataInstanceCreate([ModelBinder(typeof(CustomModelBinder.LongArrayModelBinder))] List<long> domainIds, [ModelBinder(typeof(CustomModelBinder.LongArrayModelBinder))] List<long> metadataTypeIds)
        {
            return MetadataInstanceForAction(domainIds, metadataTypeIds, true);
        }

        /// <summary>
        /// Builds the partial for choosing the domain and the metadata types to act on. The domain
        /// list comes from DefineDomainsSelectable, which falls back to the user's own domains when
        /// domainIds is null.
        /// </summary>
        private IActionResult MetadataInstanceForAction(List<long> domainIds, List<long> metadataTypeIds, bool isNew = false, bool forImport = false)
        {
            var instanceActionViewModel = new CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport,
            };
            instanceActionViewModel.DomainModel = DefineDomainsSelectable(domainIds, forImport: forImport, isNew: isNew);
            instanceActionViewModel.MetadataTypeIdsSelectable = metadataTypeIds;

            return this.PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceActionImpactAnalysis.cshtml", instanceActionViewModel);
        }

        /// <summary>
        /// Opens the shared edit view with a new, empty instance of metadata type id. domainId
        /// defaults to 0 when no domain is given.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreate(long id, long domainId = 0)
        {
            var activeRoleRights = ActiveUserRightsProvider.GetNavigationRights();
            // This overload resolves its own evaluator from the service provider and sets its
            // context before DefineGenericModelForCreation, which receives it.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.ImpactAnalysis, new UserRights(activeRoleRights), NavigationContextManager.User);

            var metadataType = MetadataTypeService.GetById(id);
            var model = DefineGenericModelForCreation(fieldValueEvaluator, metadataType, MetadataConsultationModes.ImpactAnalysis, domainId);
            model.FieldValuesInfos.FieldValuesInfoEntity = CalreVik.Front.BLL.FieldValues.FieldValuesInfoEntityEnum.MetadataFromImpactAnalysis;

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        /// <summary>
        /// To define domain list, handle the case when given list is null, fill it with all domains of current user.
        /// </summary>
        /// <param name="domainIds">To define given list, if null, filled with all domains of current user.</param>
        /// <returns>Domain list</returns>
        private ImpactAnalysis.Models.DomainImpactAnalysisViewModel DefineDomainsSelectable(List<long> domainIds = null, bool forParameters = false, bool isNew = false, bool forImport = false)
        {
            // The three flags are copied onto the domain model unchanged; only
            // DomainsIdsSelectable is derived below.
            ImpactAnalysis.Models.DomainImpactAnalysisViewModel domainModel = new ImpactAnalysis.Models.DomainImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport,
                ForParameters = forParameters
            };

            if (domainIds == null)
            {
                var rights = ActiveUserRightsProvider.GetNavigationRights();
                var activeRoleIds = NavigationContextManager.SelectedRoleIds;
                // Keeps the domains of the user's role/domain pairs whose role is selected,
                // without repeats. Example: pairs (role 1, domain 10), (role 1, domain 11), (role
                // 2, domain 10) with roles 1 and 2 selected give [10, 11]. A pair without a domain
                // id throws.
                domainModel.DomainsIdsSelectable = rights.AllUserRoleAndDomains
                    .Where(urd => activeRoleIds.Contains(urd.RoleId.Value))
                    .Select(urd => urd.DomainId.GetValueOrThrow("Unable to resolve domain id"))
                    .Distinct().ToList();
            }
            else
            {
                // A given list is used as is, even when it is empty.
                domainModel.DomainsIdsSelectable = domainIds;
            }
            return domainModel;
        }

        /// <summary>
        /// Builds the instance-picker partial for one domain and one metadata type from the request
        /// values alone.
        /// </summary>
        public IActionResult MetadataInstanceList(bool isNew, bool forImport, long domainId, long metadataTypeId)
        {
            var instanceActionViewModel = new ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport,
                IdDomain = domainId,
                IdMetadataType = metadataTypeId,
            };

            return this.PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceImpactAnalysis.cshtml", instanceActionViewModel);
        }

        /// <summary>
        /// Returns one instance as JSON for import: its type, data-quality picture, picture (and
        /// whether that picture is inherited), workflow state label and association keys.
        /// </summary>
        public JsonResult GetMetadataInstanceToImport(long metadataInstanceId)
        {
            var instanceActionViewModel = new ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel();

            var inst = MetadataInstanceService.GetById(metadataInstanceId, false, false);
            var mdt = MetadataTypeService.GetById(inst.MetadataTypeId.Value, true, false);
            var dqPicture = DataQualityPictureService.GetDataQualityPicture(inst);
            // An instance with no state gets an empty label rather than null.
            var state = inst.State != null
            ? WorkflowService.GetById(inst.State.WorkflowId).GetLabel()
            : "";

            instanceActionViewModel.LoadMetadataInstance(inst, mdt, dqPicture, MetadataInstancePictureService.GetPictureForImpactAnalysis(mdt, inst, out var isPictureInherited), state, MetadataTypeColorService, ValueListChoiceService, isPictureInherited);
            // Fills the model's MetadataBefore and MetadataAfter lists, which start out as the
            // view model provides them.
            DefineAssociationLinksForMetadataInstanceImport(inst, ref instanceActionViewModel);

            return new JsonResult(instanceActionViewModel);
        }

        /// <summary>
        /// Finds every association involving the instance, across all link terminations. For each
        /// one it records the other side as a key in the model's before or after list.
        /// </summary>
        private void DefineAssociationLinksForMetadataInstanceImport(MetadataInstance metadataInstance, ref ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel model)
        {
            var associationInstanceSearchCriteria = new CalreVik.BLL.Services.Associations.InstanceSearch.AssociationInstanceSearchCriteria()
            {
                MetadataInstances = new List<MetadataInstance> { metadataInstance },
                AssociationLinkTerminations = this.AssociationLinkTerminationService.GetAll()
            };
            var associationInstances = this.AssociationInstanceSearchService.GetAllForCriteria(associationInstanceSearchCriteria);

            foreach (var associationInstance in associationInstances)
            {
                // The other side is the first element that is not this instance; an association
                // whose elements all point to this instance adds nothing.
                var ai = associationInstance.InstanceElements.Where(ie => ie.MetadataId != metadataInstance.Id).FirstOrDefault();
                if (ai != null)
                {
                    // The key packs instance, type and domain ids. Example: instance 42 of type 7
                    // in domain 3 gives "M42_T7_D3".
                    var aimdt = $"M{ai.MetadataId}_T{ai.Metadata.MetadataTypeId}_D{ai.Metadata.GetDomainId()}";
                    // Parent or source elements go to MetadataBefore; every other element goes to
                    // MetadataAfter.
                    if (ai.ElementDefinition.IsParentOrSource)
                    {
                        model.MetadataBefore.Add(aimdt);
                    }
                    else
                    {
                        model.MetadataAfter.Add(aimdt);
                    }
                }
            }
        }

        /// <summary>
        /// Returns combobox suggestions for the instances of one metadata type within one domain,
        /// optionally filtered by text, as JSON sorted by label.
        /// </summary>
        public IActionResult GetMetadataInstanceList(ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel model, string text)
        {
            List<ImpactAnalysis.Models.ComboboxSuggestionImpactAnalysisViewModel> listCombo = new List<ImpactAnalysis.Models.ComboboxSuggestionImpactAnalysisViewModel>();

            Domain dom = this.DomainService.GetById(model.IdDomain);
            MetadataType mdt = this.MetadataTypeService.GetById(model.IdMetadataType);
            // The right filter is limited to the single chosen domain, so only that domain's
            // instances of the type are listed.
            var listMD = MetadataInstanceSearchService.GetAllFor(mdt, false, new CalreVik.BLL.Services.Meta.Criteria.MetadataRightFilter(IEnumerableTools.SingleItemAsEnumerable(dom)));

            foreach (var md in listMD)
            {
                listCombo.Add(new ImpactAnalysis.Models.ComboboxSuggestionImpactAnalysisViewModel()
                {
                    Text = md.GetMainLabel(),
                    Value = md.Id.Value
                });
            }

            // Null or empty text keeps every suggestion.
            if (!string.IsNullOrEmpty(text))
            {
                // The match is a case-insensitive substring test on the main label. Example:
                // "cust" keeps "Customer table" and "New customer" but drops "Orders".
                listCombo = listCombo.Where(mis => mis.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
            }

            // Sorting is ordinal on the label text and is done after filtering, so the client
            // receives the suggestions in alphabetical order.
            return new JsonResult(listCombo.OrderBy(x => x.Text));
        }
    }
}
