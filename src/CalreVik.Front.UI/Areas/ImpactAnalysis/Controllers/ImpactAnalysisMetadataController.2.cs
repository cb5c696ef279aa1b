/*
 * ASP.NET Core MVC controller for the impact-analysis area that views, creates, edits, deletes and
 * imports metadata instances. Most shared services and save helpers come from
 * MetadataInstanceActionControllerBase. Create and import start with POST actions that return
 * partial views listing the selectable domains and metadata types. The user then picks instances
 * through GetMetadataInstanceList, and GetMetadataInstanceToImport returns a picked instance with
 * its upstream and downstream links. The GET form of MetadataInstanceAction returns JSON, or the
 * shared edit view when forEditFromImpactAnalysis is set. The POST form validates and saves, then
 * redirects back to the JSON form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DimensionTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.DataQuality;
using CalreVik.BLL.Core.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Authorisation.UserRights;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using CalreVik.Front.UI.CustomModelBinder;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Core.Services.Associations;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.FieldValues;
using CalreVik.BLL.Services.Configuration;
using CalreVik.Framework.Utilities;
using CalreVik.Front.BLL.StructureConfiguration;
using CalreVik.Framework;
using CalreVik.Framework.Logging;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    [Area("ImpactAnalysis")]
    public class ImpactAnalysisMetadataController : MetadataInstanceActionControllerBase
    {
        /// <summary>
        /// Only forwards the evaluator and factory to the base class; this class keeps no state of
        /// its own.
        /// </summary>
        public ImpactAnalysisMetadataController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory)
            : base(fieldValueEvaluator, fieldValueFactory)
        {
        }

        /// <summary>
        /// Loads the instance and passes it to the base delete helper. The JSON result is the
        /// entity object as it was loaded.
        /// </summary>
        public IActionResult MetadataInstanceDelete(long id)
        {
            MetadataInstance mi = MetadataInstanceService.GetById(id);
            MetadataInstanceActionDelete(mi);

            return new JsonResult(mi);
        }

        [RequireAuthentication]
        public IActionResult MetadataInstanceAction(long id, bool forEditFromImpactAnalysis = false)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // The evaluator gets consultation mode and the current user's navigation rights before
            // the instance is loaded and the model is built.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.Consultation, new UserRights(navigationRights), NavigationContextManager.User);
            MetadataInstance mi = MetadataInstanceService.GetById(id, true, true);

            // A missing instance and a soft-deleted one get the same response, and this check
            // comes before any use of mi.
            if (mi == null || mi.IsDeleted)
            {
                return MetadataNotExistOrDeleted(id);
            }

            // MetadataTypeId.Value is read only after the null and deleted check has passed.
            var metadataType = MetadataTypeService.GetById(mi.MetadataTypeId.Value, true);

            // Rights are checked after the existence check, so an unknown id gets the not-exist
            // response rather than the rights error. The redirect produced by the helper is
            // ignored in favour of the fixed error page.
            if (!CheckNavigationRights(navigationRights, mi, out IActionResult redirectResult))
            {
                return LocalRedirect("/Errors/RightError");
            }

            var miModel = CreateModel(mi, metadataType, navigationRights, MetadataConsultationModes.View);

            miModel.ForEditionOnImpactAnalysis = forEditFromImpactAnalysis;
            miModel.Description = null;
            miModel.FieldValuesInfos.FieldValuesInfoEntity = FieldValuesInfoEntityEnum.MetadataInstance;

            // By default the model goes back as JSON. Only an explicit edit request renders the
            // shared Common metadata view.
            if (miModel.ForEditionOnImpactAnalysis == false)
            {
                return new JsonResult(miModel);
            }

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", miModel);
        }

        [HttpPost]
        public IActionResult MetadataInstanceAction(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            MetadataType metadataType = MetadataTypeService.GetById((long)metadataInstanceModel.MetadataTypeId);
            var idElementsForRoles = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            var metadataStruct = MetadataStructureWithRightsService
                                    .GetMetadataStructureForRights(new MetadataStructureParameters(metadataType), idElementsForRoles);

            // Services must be loaded into the model before PrepareModelForSave, which runs
            // against the rights-filtered structure built for the active roles of the current
            // domain.
            metadataInstanceModel.LoadServices(MetadataTypeManagementService, UserCommentsRightService, TaskRightService, DataQualityRightService, DataQualityService);
            PrepareModelForSave(metadataInstanceModel, metadataStruct, idElementsForRoles, navigationRights, DataQualityService);
            metadataInstanceModel.DisplayFromDuplication = metadataInstanceModel.ToDuplicate;

            MetadataTypeMenu metadataTypeMenu = MetadataTypeMenuService.GetByMetadataTypeId((long)(metadataType.Id));
            // The menu key is set before validation, so both the invalid-form redisplay and the
            // save path carry it.
            metadataInstanceModel.MenuKey = MenuService.GetById(metadataTypeMenu.MenuId).InternalName;

            var validForm = CheckValidationForm(metadataInstanceModel);
            // A failed validation returns the form without building field values or saving
            // anything.
            if (!validForm)
            {
                return RedirectInvalidForm(metadataInstanceModel, metadataStruct, navigationRights);
            }

            // Field values are first initialised for the type, then filled from the posted model,
            // and only then saved by GenericSave.
            var fvCollection = InitializeFieldValueContainer(metadataInstanceModel, metadataType);

            SetFieldValueCollection(metadataInstanceModel, metadataType, fvCollection, UserNotificationManager, 
                FieldValueTransformation, TagTransformationManager);

            var result = GenericSave(metadataInstanceModel, metadataType, fvCollection);
            // After saving, the user is redirected to the GET action with
            // forEditFromImpactAnalysis false, so the response is the JSON form of the saved
            // instance.
            return RedirectToAction("MetadataInstanceAction", new { id = result.MetadataInstanceId, forEditFromImpactAnalysis = false });
        }

        /// <summary>
        /// Builds the partial that lists metadata types for one domain. The type ids arrive through
        /// LongArrayModelBinder.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataTypeList(bool isNew, bool forImport, long domainId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds)
        {
            var model = new MetadataInstanceActionImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport,
                IdDomain = domainId,
                MetadataTypeIdsSelectable = metadataTypeIds,
            };

            return PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataTypeListImpactAnalysis.cshtml", model);
        }

        [HttpPost]
        public IActionResult MetadataInstanceImport([ModelBinder(typeof(LongArrayModelBinder))] List<long> domainIds, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds)
        {
            return this.MetadataInstanceForAction(domainIds, metadataTypeIds, isNew: false, forImport: true);
        }

        [HttpPost]
        public IActionResult MetadataInstanceCreate([ModelBinder(typeof(LongArrayModelBinder))] List<long> domainIds, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds)
        {
            return this.MetadataInstanceForAction(domainIds, metadataTypeIds, isNew: true);
        }

        /// <summary>
        /// Shared by MetadataInstanceImport (isNew false, forImport true) and the POST
        /// MetadataInstanceCreate (isNew true, forImport false). The posted domain ids decide which
        /// domains the partial offers.
        /// </summary>
        private IActionResult MetadataInstanceForAction(List<long> domainIds, List<long> metadataTypeIds, bool isNew = false, bool forImport = false)
        {
            var model = new MetadataInstanceActionImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport
            };

            model.DomainModel = this.DefineDomainsSelectable(domainIds, forImport: forImport, isNew: isNew);
            model.MetadataTypeIdsSelectable = metadataTypeIds;

            return PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceActionImpactAnalysis.cshtml", model);
        }

        /// <summary>
        /// GET entry point for an empty creation form of type id, optionally preset to domainId; 0
        /// is the default when no domain is given.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreate(long id, long domainId = 0)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // A separately resolved evaluator is given its context here and then handed to
            // DefineGenericModelForCreation.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Consultation, new UserRights(navigationRights), NavigationContextManager.User);

            var metadataType = MetadataTypeService.GetById(id);
            MetadataInstanceActionViewModel model = DefineGenericModelForCreation(fieldValueEvaluator, metadataType, MetadataConsultationModes.View, domainId, isLinkController: false);

            model.FieldValuesInfos.FieldValuesInfoEntity = FieldValuesInfoEntityEnum.MetadataInstance;

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        /// <summary>
        /// With null domainIds, the selectable domains come from the user's rights. Any other list,
        /// even an empty one, is used unchanged.
        /// </summary>
        private DomainImpactAnalysisViewModel DefineDomainsSelectable(List<long> domainIds = null, bool forParameters = false, bool isNew = false, bool forImport = false)
        {
            var domainModel = new DomainImpactAnalysisViewModel { IsNew = isNew, ForImport = forImport, ForParameters = forParameters };

            if (domainIds == null)
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var roleIds = NavigationContextManager.SelectedRoleIds;
                // Keeps role/domain pairs whose role is among the selected roles, then
                // deduplicates domains. Example: selected roles {1,2} with pairs (1,10), (2,10),
                // (3,11) give [10]. A kept pair without a domain id goes to GetValueOrThrow with
                // the message "Unable to resolve domain id".
                var allowedDomains = navigationRights.AllUserRoleAndDomains.Where(urd => roleIds.Contains((long)urd.RoleId)).Select(urd => urd.DomainId.GetValueOrThrow("Unable to resolve domain id")).Distinct().ToList();
                domainModel.DomainsIdsSelectable = allowedDomains;
            }
            else
            {
                domainModel.DomainsIdsSelectable = domainIds;
            }

            return domainModel;
        }

        /// <summary>
        /// Returns the partial for picking instances of one metadata type inside one domain; the
        /// list itself is loaded later through GetMetadataInstanceList.
        /// </summary>
        public IActionResult MetadataInstanceList(bool isNew, bool forImport, long domainId, long metadataTypeId)
        {
            var model = new MetadataInstanceActionImpactAnalysisViewModel
            {
                IsNew = isNew,
                ForImport = forImport,
                IdDomain = domainId,
                IdMetadataType = metadataTypeId
            };

            return PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceImpactAnalysis.cshtml", model);
        }

        /// <summary>
        /// Builds the JSON used when an existing instance is imported into the analysis. It holds
        /// the data-quality icon, the type picture and colour, the workflow state label and the
        /// association links.
        /// </summary>
        public JsonResult GetMetadataInstanceToImport(long metadataInstanceId)
        {
            var metadataInstanceModel = new MetadataInstanceActionImpactAnalysisViewModel();
            var metadataInstance = MetadataInstanceService.GetById(metadataInstanceId);
            var metadataType = MetadataTypeService.GetById((long)(metadataInstance.MetadataTypeId), true);
            string iconPicture = DataQualityPictureService.GetDataQualityPicture(metadataInstance);

            // An instance without a workflow state gets an empty label instead of a workflow
            // lookup.
            var state = metadataInstance.State != null ? WorkflowService.GetById(metadataInstance.State.WorkflowId).GetLabel() : "";

            metadataInstanceModel.LoadMetadataInstance(metadataInstance, metadataType, iconPicture, MetadataTypePictureService.GetPictureFor(metadataType), state, MetadataUrlProvider, ActiveUserRightsProvider.GetNavigationRights(), MetadataTypeColorService);
            this.DefineAssociationLinksForMetadataInstanceImport(metadataInstance, ref metadataInstanceModel);

            return new JsonResult(metadataInstanceModel);
        }

        /// <summary>
        /// Searches all associations of the instance across every link termination type. It files
        /// the other end of each one as upstream (MetadataBefore) or downstream (MetadataAfter).
        /// </summary>
        private void DefineAssociationLinksForMetadataInstanceImport(MetadataInstance metadataInstance, ref MetadataInstanceActionImpactAnalysisViewModel model)
        {
            var criteria = new AssociationInstanceSearchCriteria { AssociationLinkTerminations = AssociationLinkTerminationService.GetAll(), MetadataInstances = metadataInstance.SingleItemAsList() };
            var associationInstances = AssociationInstanceSearchService.GetAllForCriteria(criteria);

            foreach (var associtionInst in associationInstances)
            {
                // Only the first element that is not the instance itself is used. An association
                // with no other element is skipped.
                var instanceElement = associtionInst.InstanceElements.Where(ie => ie.MetadataId != metadataInstance.Id).FirstOrDefault();
                if (instanceElement != null)
                {
                    // Key format: metadata 42 of type 7 in domain 3 gives "M42_T7_D3".
                    var idAndDomain = $"M{instanceElement.MetadataId}_T{instanceElement.Metadata.MetadataTypeId}_D{instanceElement.Metadata.GetDomainId()}";
                    // Parent or source elements count as upstream of the imported instance; every
                    // other role counts as downstream.
                    if (instanceElement.ElementDefinition.IsParentOrSource)
                    {
                        model.MetadataBefore.Add(idAndDomain);
                    }
                    else
                    {
                        model.MetadataAfter.Add(idAndDomain);
                    }
                }
            }
        }


        /// <summary>
        /// The model binds IdDomain and IdMetadataType from the request. Instances are restricted
        /// by a rights filter on that single domain before any text filtering.
        /// </summary>
        public IActionResult GetMetadataInstanceList(MetadataInstanceActionImpactAnalysisViewModel model, string text)
        {
            var metadataInstances = new List<ComboboxSuggestionImpactAnalysisViewModel>();

            var domain = DomainService.GetById(model.IdDomain);
            var metadataType = MetadataTypeService.GetById(model.IdMetadataType);
            var metadataInstancesAll = MetadataInstanceSearchService.GetAllFor(metadataType, new MetadataRightFilter(domain.SingleItemAsEnumerable()));

            foreach (var miInst in metadataInstancesAll)
            {
                metadataInstances.Add(new ComboboxSuggestionImpactAnalysisViewModel()
                {
                    Text = miInst.GetMainLabel(),
                    Value = miInst.Id.Value
                });
            }

            // A null or empty text keeps every instance. Otherwise the match is a case-insensitive
            // substring test on the main label, done in memory, so "cust" matches "Customer
            // table".
            if (!string.IsNullOrEmpty(text))
            {
                metadataInstances = metadataInstances.Where(mis => mis.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
            }

            // Results are sorted by label only after filtering and are serialised as label/id
            // pairs.
            return new JsonResult(metadataInstances.OrderBy(x => x.Text));
        }
    }
}
