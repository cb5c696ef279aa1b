/*
 * Supplies the workflow administration screens with metadata-type lists: a checkbox picker,
 * lookups by id, and the grid of types linked to a workflow. Each action turns metadata types into
 * MetadataTypesInWorkflowViewModel instances through Load. It returns them as a partial view, as
 * plain JSON, or as a Kendo data source result. The picker and the workflow grid use only visible
 * types from the management service's licensing lists. The id-based actions fetch each type
 * directly and apply no visibility filter.
 */
namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    #region Libraries

    using System.Collections.Generic;
    using System.Linq;
    using Front.BLL.MVC.Controllers;
    using Front.BLL.MVC.RightManagement;
    using Newtonsoft.Json;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using CalreVik.BLL.Services.Meta.MetadataTypes;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Models.Workflows;

    #endregion Libraries

    [Area("Administration")]
    public class MetadataTypesInWorkflowsController : CalreVikControllerBase
    {
        #region Fields

        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;

        #endregion Fields

        #region Constructors

        public MetadataTypesInWorkflowsController(IMetadataTypeService metadataTypeService, IMetadataTypesWorkflowService metadataTypesWorkflowService, IMetadataTypeManagementService metadataTypeManagementService)
        {
            _metadataTypeService = metadataTypeService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        #endregion Constructors

        #region Methods

        #region Actions

        /// <summary>
        /// Expects listMetadataTypeIdString to be a JSON array of numbers, e.g. "[3, 8]". Visible
        /// types 3 and 8 are then rendered checked and all other visible types unchecked. Ids that
        /// match no visible type are ignored.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult MetadataTypeAction(string listMetadataTypeIdString)
        {
            List<MetadataTypesInWorkflowViewModel> listMtVm = new List<MetadataTypesInWorkflowViewModel>();
            IEnumerable<long> listMetadataTypeId = JsonConvert.DeserializeObject<IEnumerable<long>>(listMetadataTypeIdString);
            var listMDT = _metadataTypeManagementService.GetAllForLicensing();
            var listMetaTypeVisible = listMDT.Where(mt => mt.IsVisible);
            foreach (var metadataType in listMetaTypeVisible)
            {
                MetadataTypesInWorkflowViewModel dataVM = new MetadataTypesInWorkflowViewModel();
                dataVM.Load(metadataType);

                if (listMetadataTypeId.Any(n => n == metadataType.Id!.Value))
                {
                    dataVM.IsChecked = true;
                }

                listMtVm.Add(dataVM);
            }

            // The sort by Label runs after the checked flags are set, so the picker is
            // alphabetical whatever order the licensing list has.
            listMtVm = listMtVm.OrderBy(m => m.Label).ToList();

            return PartialView("~/Areas/Administration/Views/WorkFlows/_MetadataTypeAction.cshtml", listMtVm);
        }

        /// <summary>
        /// Resolves the posted ids one by one and skips any that find no type. The result keeps the
        /// posted order and repeats a type whenever its id is posted twice.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataTypeForDataSource(List<long> listMetadataTypeId)
        {
            List<MetadataTypesInWorkflowViewModel> listMtVm = new List<MetadataTypesInWorkflowViewModel>();
            foreach (var id in listMetadataTypeId)
            {
                var metadataType = _metadataTypeService.GetById(id);
                if (metadataType != null)
                {
                    MetadataTypesInWorkflowViewModel dataVM = new MetadataTypesInWorkflowViewModel();
                    dataVM.Load(metadataType);

                    listMtVm.Add(dataVM);
                }
            }

            // Plain JSON rather than a data source result, so no Kendo paging or sorting is
            // applied.
            return Json(listMtVm);
        }

        /// <summary>
        /// Lists the types linked to workflow id, one row per type even when several links share
        /// it. Linked types that are absent from the visible licensing list are dropped.
        /// </summary>
        public IActionResult GetMetadataType(long id, [DataSourceRequest] DataSourceRequest request)
        {
            List<MetadataTypesInWorkflowViewModel> listMetaTypesWorkflow = new List<MetadataTypesInWorkflowViewModel>();
            var listMetaType = _metadataTypeManagementService.GetAllVisibleForLicensing();
            var listMetaTypeWorkflow = _metadataTypesWorkflowService.GetByWorkflowId(id);
            foreach (var metaTypeId in listMetaTypeWorkflow.Select(mtw => mtw.MetadataTypeId).Distinct())
            {
                var metaType = listMetaType.FirstOrDefault(mt => mt.Id == metaTypeId);
                if (metaType != null && listMetaTypesWorkflow.All(m => m.Id != metaType.Id))
                {
                    MetadataTypesInWorkflowViewModel mtVm = new MetadataTypesInWorkflowViewModel();
                    mtVm.Load(metaType);

                    listMetaTypesWorkflow.Add(mtVm);
                }
            }

            // Rows are first ordered by Label, and the grid request's own sorting, filtering and
            // paging are then applied on top.
            return Json(listMetaTypesWorkflow.OrderBy(me => me.Label).ToDataSourceResult(request));
        }

        /// <summary>
        /// Rebuilds the grid rows from the posted ids. Unknown ids are skipped and a repeated id
        /// adds only one row. Rows keep the posted order, with no Label sort and no visibility
        /// filter.
        /// </summary>
        public IActionResult GetMetadataTypeAfterErrorPost(List<long> metadataTypesId, [DataSourceRequest] DataSourceRequest request)
        {
            List<MetadataTypesInWorkflowViewModel> listMetaTypesWorkflow = new List<MetadataTypesInWorkflowViewModel>();
            foreach (var metaTypeId in metadataTypesId)
            {
                var metaType = _metadataTypeService.GetById(metaTypeId);
                if (metaType != null && listMetaTypesWorkflow.All(m => m.Id != metaType.Id!.Value))
                {
                    MetadataTypesInWorkflowViewModel mtVm = new MetadataTypesInWorkflowViewModel();
                    mtVm.Load(metaType);

                    listMetaTypesWorkflow.Add(mtVm);
                }
            }

            return Json(listMetaTypesWorkflow.ToDataSourceResult(request));
        }

        #endregion Actions

        #endregion Methods
    }
}
