using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.Contracts.Constants.Weights;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.UI.Areas.Administration.Models.Weight;
using CalreVik.Front.BLL.Notification;
using Microsoft.AspNetCore.Authorization;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Customization_Weighting")]
    [RequireAuthentication]
    public class FieldWeightingController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IFieldService _fieldService;
        private readonly IFieldsManagementService _fieldsManagementService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IFieldCategoryService _fieldCategoryService;
        private readonly IWeightService _weightService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly ILicenceManagementService _licenceManagementService;

        public FieldWeightingController(IFieldService fieldService, IFieldsManagementService fieldsManagementService,
            IMetadataTypeService metadataTypeService, IMetadataCategoryService metadataCategoryService,
            IFieldCategoryService fieldCategoryService, IWeightService weightService,
            IUITranslationProvider translationProvider, ILicenceManagementService licenceManagementService)
        {
            _fieldService = fieldService;
            _fieldsManagementService = fieldsManagementService;
            _metadataTypeService = metadataTypeService;
            _metadataCategoryService = metadataCategoryService;
            _fieldCategoryService = fieldCategoryService;
            _weightService = weightService;
            _translationProvider = translationProvider;
            _licenceManagementService = licenceManagementService;
        }

        /// <summary>
        /// Display the field weighting management page
        /// </summary>
        /// <returns>The field weighting management view</returns>
        public IActionResult Index()
        {
            FieldWeightingManagementViewModel fieldWeightingManagementViewModel = new FieldWeightingManagementViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "FieldWeighting",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true
            };

            return View("FieldWeightingManagement", fieldWeightingManagementViewModel);
        }

        /// <summary>
        /// Action endpoint dedicated to the retrieval of the list of all the weightable fields allowed by licence
        /// and fill the weight grid datasource
        /// </summary>
        /// <param name="request">Kendo request</param>
        /// <returns>Result of the query grouped into a Kendo collection</returns>
        public IActionResult GetAllWeightableFields([DataSourceRequest] DataSourceRequest request)
        {
            List<FieldWeightingGridViewModel> weightableFieldMetaList = new List<FieldWeightingGridViewModel>();

            bool dataQualityWeightActivate = _licenceManagementService.IsModuleAvailable("DataQuality");
            bool gdprWeightActivate = _licenceManagementService.IsModuleAvailable("GDPR");

            List<Field> weightableFieldList = _fieldsManagementService.GetAllWeightableFields();
            Dictionary<long?, MetadataType> metadataTypeList = _metadataTypeService.GetAll().ToDictionary(mt => mt.Id);
            Dictionary<long?, MetadataCategory> metadataCategoryList =
                _metadataCategoryService.GetAll().ToDictionary(mc => mc.Id);
            Dictionary<long?, FieldCategory> fieldCategoryList =
                _fieldCategoryService.GetAll().ToDictionary(fc => fc.Id);
            Dictionary<long?, Weight> weightList = _weightService.GetAll().ToDictionary(w => w.Id);

            foreach (Field weightableField in weightableFieldList)
            {
                // The dictionaries are built once so each field costs constant-time lookups
                // instead of a query per row. A field whose metadata type or category is absent
                // from these lists throws here and fails the whole grid, not just that row.
                MetadataType metadataType = metadataTypeList[weightableField.MetadataTypeId];
                MetadataCategory metadataCategory = metadataCategoryList[metadataType.MetadataCategoryId];
                // Only metadata types flagged for AI search contribute to relevance, so fields of
                // any other type are left out of the grid even though the field service reports
                // them as weightable.
                if (!metadataType.UsedForAiSearch)
                    continue;
                // Licence filtering matches the category by internal name; the same two names and
                // rules appear in GetMetadataCategories, so the grid and the category dropdown
                // stay in step only while both places are changed together.
                if (metadataCategory.InternalName == "GDPR" && !gdprWeightActivate)
                    continue;
                if (metadataCategory.InternalName == "DataQuality" && !dataQualityWeightActivate)
                    continue;

                // Each weightable field must reference a weight that GetAll returned; a missing or
                // null WeightingId makes this lookup throw, and the whole grid request fails
                // rather than skipping the field.
                Weight fieldWeight = weightList[weightableField.WeightingId];

                // The grid carries both the enum and its integer value; the integer has to line up
                // with the values GetWeights puts into the weight dropdown, which come from the
                // same mapping.
                WeightEnum fieldWeightEnum = GetWeight(fieldWeight);

                FieldWeightingGridViewModel fieldWeightingGridViewModel = new FieldWeightingGridViewModel
                {
                    FieldId = weightableField.Id.Value,
                    FieldLabel = weightableField.GetLabel(),
                    FieldCategoryId = weightableField.FieldCategoryId.Value,
                    FieldCategoryLabel = fieldCategoryList[weightableField.FieldCategoryId].GetLabel(),
                    MetadataTypeId = weightableField.MetadataTypeId.Value,
                    MetadataTypeLabel = metadataType.GetLabel(),
                    MetadataTypeCategoryId = metadataType.MetadataCategoryId.Value,
                    MetadataTypeCategoryLabel = metadataCategory.GetLabel(),
                    WeightId = weightableField.WeightingId.Value,
                    Weight = fieldWeightEnum,
                    WeightEnumId = (int)fieldWeightEnum,
                    WeightName = fieldWeight.InternalName
                };

                weightableFieldMetaList.Add(fieldWeightingGridViewModel);
            }


            return Json(weightableFieldMetaList.ToDataSourceResult(request));
        }

        /// <summary>
        /// Get the weight of the field
        /// </summary>
        /// <param name="weight">The Weight of the field</param>
        /// <returns>The position level of the weight</returns>
        private WeightEnum GetWeight(Weight weight)
        {
            // Maps a weight to its level purely by internal name. Any name other than the three
            // listed, including a null one, falls through to Ignore, so a new weight row with a
            // different name shows as Ignore rather than failing.
            if (weight.InternalName == "Important")
            {
                return WeightEnum.Important;
            }
            else if (weight.InternalName == "Normal")
            {
                return WeightEnum.Normal;
            }
            else if (weight.InternalName == "Low")
            {
                return WeightEnum.Low;
            }

            return WeightEnum.Ignore;
        }

        /// <summary>
        /// Action endpoint dedicated to the retrieval of the list of all the weightings
        /// and fill the weight select
        /// </summary>
        /// <returns>Result of the query into a SelectListItem list</returns>
        public ActionResult GetWeights()
        {
            IEnumerable<Weight> weightList = _weightService.GetAll();
            IEnumerable<SelectListItem> weightSelectListItems = weightList.Select(w =>
            {
                string weightName = w.GetLabel();
                // The dropdown value is the enum level, not the weight's database Id, so two
                // weights whose names map to the same level produce duplicate values in the list.
                long weightEnumId = (int)GetWeight(w);
                return new SelectListItem(weightName, weightEnumId.ToString());
            });

            return Json(weightSelectListItems);
        }

        /// <summary>
        /// Action endpoint dedicated to the retrieval of the list of all the Metadata categories
        /// and fill the category select
        /// </summary>
        /// <returns>Result of the query into a SelectListItem list</returns>
        public ActionResult GetMetadataCategories()
        {
            bool dataQualityModuleIsActivate = _licenceManagementService.IsModuleAvailable("DataQuality");
            bool gdprModuleIsActivate = _licenceManagementService.IsModuleAvailable("GDPR");

            // A category is kept unless it is one of the two licence-gated ones, and those are
            // kept only while their module is available on the licence.
            IEnumerable<MetadataCategory> metadataCategories = _metadataCategoryService.GetAll().Where(c =>
            {
                if (c.InternalName != "GDPR" && c.InternalName != "DataQuality")
                    return true;
                if (c.InternalName == "GDPR" && gdprModuleIsActivate)
                    return true;
                if (c.InternalName == "DataQuality" && dataQualityModuleIsActivate)
                    return true;
                return false;
            });
            IEnumerable<MetadataType> metadataTypes =
                _metadataTypeService.GetAll().Where(mt => mt.UsedForAiSearch);
            // Only categories that own at least one AI-search metadata type are offered. Distinct
            // and Intersect compare MetadataCategory instances, so the result depends on how that
            // type defines equality; with reference equality, a category loaded through the
            // navigation property and the one from the service are different objects.
            IEnumerable<MetadataCategory> metadataTypeCategories =
                metadataTypes.Select(mt => mt.MetadataCategory).Distinct();
            metadataTypeCategories = metadataTypeCategories.Intersect(metadataCategories);

            IEnumerable<SelectListItem> metadataCategorySelectListItems = metadataTypeCategories.Select(w =>
            {
                return new SelectListItem(w.GetLabel(), w.Id.ToString());
            }).OrderBy(i => i.Text);


            return Json(metadataCategorySelectListItems);
        }

        /// <summary>
        /// Action endpoint dedicated to the retrieval of the list of all the Field categories
        /// and fill the field category select
        /// </summary>
        /// <returns>Result of the query into a SelectListItem list</returns>
        public ActionResult GetFieldCategories()
        {
            // These queries are deferred and the Contains calls re-enumerate them, so the metadata
            // type and field category lists may be queried again for each field or category tested
            // rather than once.
            IEnumerable<long?> metadataTypeIdsForAiSearch =
                _metadataTypeService.GetAll().Where(mt => mt.UsedForAiSearch).Select(mt => mt.Id);
            // A field category is offered only if it holds at least one field that both has an
            // AI-search-capable data type and belongs to an AI-search metadata type. Unlike the
            // grid, this list is not filtered by licence.
            IEnumerable<Field> fields = _fieldService.GetAll().Where(f =>
                f.DataType.IsEnableForAiSearch() && metadataTypeIdsForAiSearch.Contains(f.MetadataTypeId));
            IEnumerable<long?> fieldCategories = fields.Select(f => f.FieldCategoryId).Distinct();
            IEnumerable<FieldCategory> usableFieldCategories =
                _fieldCategoryService.GetAll().Where(fc => fieldCategories.Contains(fc.Id));

            IEnumerable<SelectListItem> fieldCategorySelectListItems = usableFieldCategories.Select(w =>
            {
                return new SelectListItem(w.GetLabel(), w.Id.ToString());
            }).OrderBy(i => i.Text);

            return Json(fieldCategorySelectListItems);
        }

        /// <summary>
        /// Endpoint for updating the weight of a single field
        /// </summary>
        /// <param name="fieldId"> ID of the field to modify </param>
        /// <param name="weightInternalName"> Internal name of weight which should be update </param>
        /// <returns> list of notifications to inform the user of the result </returns>
        [HttpPost]
        public IActionResult UpdateFieldWeighting(long fieldId, string weightInternalName)
        {
            List<UserNotification> results = new List<UserNotification>();
            try
            {
                // The weight is looked up by internal name here but by Id in the bulk update. A
                // failed lookup, or a null result from either call, ends in the catch block and
                // returns an error notification instead of an exception.
                Field field = _fieldService.GetById(fieldId);
                Weight weight = _weightService.GetByName(weightInternalName);

                field.WeightingId = weight.Id;
                // Tracking properties are updated with the current user before saving. The bulk
                // update does not make this call.
                field.ManageTrackingProperties(NavigationContextManager.UserId);

                _fieldService.Save(field);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"Impossible to update field for ID : {fieldId}");
                string message =
                    _translationProvider.GetLabel("UI.Administration.FieldWeightingAction", "errorOnUpdateFieldWeighting");
                UserNotification notification = new UserNotification("error", message);
                results.Add(notification);
            }

            // On success the list is empty; the client gets notifications only on failure, while
            // the bulk update also reports success.
            return Json(results);
        }

        /// <summary>
        /// Endpoint for updating the weight of multiple fields at the same time
        /// </summary>
        /// <param name="fieldIds"> list of IDs of the fields to modify </param>
        /// <param name="weightId"> ID of the weight which should be update </param>
        /// <returns> list of notifications to inform the user of the result </returns>
        [HttpPost]
        public IActionResult UpdateFieldsWeighting(List<long> fieldIds, long weightId)
        {
            List<UserNotification> results = new List<UserNotification>();

            try
            {
                // An empty or partly unknown ID list is not rejected here. Whatever GetByIds
                // returns is updated and saved, and the success message lists only the labels of
                // those fields.
                List<Field> fields = _fieldService.GetByIds(fieldIds);
                Weight weight = _weightService.GetById(weightId);

                // Assign weighting to fields
                fields.ForEach(f => f.WeightingId = weight.Id);

                // Save fields
                _fieldService.SaveList(fields);


                // The success message is built after SaveList, so it is shown only when every save
                // step completed without throwing.
                string resultMessage = _translationProvider
                    .GetLabelFormat("UI.Administration.FieldWeightingAction", "updateFieldWeightingNotificationMessage",
                        string.Join(", ", fields.Select(f => f.GetLabel())));
                UserNotification notification = new UserNotification("success", resultMessage);
                results.Add(notification);
            }
            catch (Exception ex)
            {
                // Every failure of the bulk update is logged and turned into one generic error
                // notification, so callers cannot tell which field failed.
                Logger.Warn(ex, $"An occured during the update of fields with IDs : {string.Join(',', fieldIds)}");
                string resultMessage =
                    _translationProvider.GetLabel("UI.Administration.FieldWeightingAction", "errorOnUpdateFieldWeighting");
                UserNotification notification = new UserNotification("error", resultMessage);
                results.Add(notification);
            }

            return Json(results);
        }
    }
}
