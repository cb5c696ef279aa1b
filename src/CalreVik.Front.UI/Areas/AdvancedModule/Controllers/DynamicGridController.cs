/*
 * Serves Kendo grids that list the instances of a metadata type, plus two grids of generated
 * orders. Index builds the column settings and places them in ViewData. GetMetadataInstanceList
 * and GetMetadataInstanceListMVC return the rows. Both row methods load every instance through
 * MetadataInstancesListGridViewModel.Load, then flatten each instance into string values keyed by
 * "m" plus the field id. Index builds member names with the same scheme, so columns and row keys
 * must keep matching. The grid structure comes from the active roles of the current domain, so the
 * fields a user sees depend on those roles.
 */
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Models.Shared.DynamicGrid;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Controllers
{
    /// <summary>
    /// Controller in the AdvancedModule area that feeds dynamic grids whose columns come from
    /// metadata structures rather than a fixed model.
    /// </summary>
    [Area("AdvancedModule")]
    public class DynamicGridController : CalreVikControllerBase
    {
        readonly IMetadataTypeService _metadataTypeService;
        readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        readonly IMetadataStructureWithRightsService _metadataStructureWithRightsService;
        readonly ITranslationContext _translationContext;
        readonly IFieldValueEvaluator _fieldValueEvaluator;
        readonly IWorkflowEngine _workflowEngine;
        /// <summary>
        /// Created in the constructor rather than injected, and shared by every Load call this
        /// controller instance makes.
        /// </summary>
        readonly IDataTypeConversionManager _dataTypeConversionManager;

        public DynamicGridController(IMetadataTypeService metadataTypeService,
                IMetadataInstanceSearchService metadataInstanceSearchService,
                IMetadataStructureWithRightsService metadataStructureWithRightsService,
                ITranslationContext translationContext,
                IFieldValueEvaluator fieldValueEvaluator,
                IWorkflowEngine workflowEngine
                )
        {
            _metadataTypeService = metadataTypeService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _metadataStructureWithRightsService = metadataStructureWithRightsService;
            _translationContext = translationContext;
            _fieldValueEvaluator = fieldValueEvaluator;
            _workflowEngine = workflowEngine;
            // One conversion manager serves all requests handled by this instance; the other
            // dependencies arrive through the constructor.
            _dataTypeConversionManager = new DataTypeConversionManager();

        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            // The indicator carries a small static grid of three rows by five columns, each row
            // holding one value per column label. That grid is filled before the metadata lookup,
            // so it is present even when no type is found.
            Indicator indicator = new Indicator(

            );
            indicator.Grid = new Grid();
            indicator.Grid.Columns = new List<string> { "2011", "2012", "2013", "2014", "2015" };
            indicator.Grid.Rows = new List<GridRow>() {
                new GridRow {
                    Label = "First",
                    Values = new List<decimal>{ 5,2,1,8,10}
                },
                new GridRow {
                    Label = "Second",
                    Values = new List<decimal>{ 2,2,4,8,9}
                },
                new GridRow {
                    Label = "Third",
                    Values = new List<decimal>{ 12,8,1,9,3}
                }
            };

            // When the type is missing, no column settings reach ViewData and the view gets only
            // the static grid.
            MetadataType md = _metadataTypeService.GetById(23L, false, false);

            if (md != null)
            {

                MetadataStructure structure =
                        _metadataStructureWithRightsService.GetGridStructureForType(md, NavigationContextManager.ActiveRoleIdsForCurrentDomain);


                List<Field> fields = structure.AllFields().ToList();


                // Labels are fetched with a null language, and Distinct collapses fields that
                // share a label, so cols can be shorter than fields.
                List<string> cols = fields.Select(x => x.GetLabel((ILanguage)null)).Distinct().ToList();

                List<GridColumnSettings> settings = new List<GridColumnSettings>();
                // Pairs each label with its field id; unlike cols, this keeps one entry per field,
                // duplicate labels included.
                KeyValuePair<string, string>[] header =
                    fields.Select(x => new KeyValuePair<string, string>(x.GetLabel((ILanguage)null), x.Id.Value.ToString()))
                          .ToArray();

                foreach (var item in header)
                {
                    // The member name is "m" plus the id with whitespace removed, e.g. id 42 gives
                    // "m42". That is the key the row methods write, so the column binds to the
                    // value. Every column is typed as string because the rows carry only strings.
                    settings.Add(new GridColumnSettings
                    {
                        Title = item.Key,
                        MemberType = typeof(string),
                        Member = "m" + String.Concat(item.Value.Where(c => !Char.IsWhiteSpace(c)))
                    });


                }
                // The last column binds to the MetadataID key that the row methods add, and
                // renders a checkbox whose data-id holds that row's id.
                settings.Add(new GridColumnSettings { Title = "MetadataID", Member = "MetadataID", ClientTemplate = "<input type='checkbox' data-id='#=data.MetadataID#' /> " });




                indicator.Columns = cols;

                // The view reads the column settings from ViewData under "Columns".
                ViewData["Columns"] = settings;
            }



            return View(indicator);
        }

        /// <summary>
        /// Returns one dictionary per instance, mapping "m{fieldId}" to the value's text plus a
        /// "MetadataID" entry. An unknown id yields an empty list.
        /// </summary>
        [HttpGet]
        public IActionResult GetMetadataInstanceList(long id)
        {
            string outputString = null;
            List<Dictionary<string, string>> resultList = new List<Dictionary<string, string>>();
            var instanceList = new List<MetadataInstancesListGridViewModel>();
            MetadataType md = _metadataTypeService.GetById(id, false, false);

            if (md != null)
            {
                var lstRis = _metadataInstanceSearchService.GetAllForMetadataType(md);
                MetadataStructure gridStructure =
                        _metadataStructureWithRightsService.GetGridStructureForType(md, NavigationContextManager.ActiveRoleIdsForCurrentDomain);
                var fields = gridStructure.AllFields().ToList();
                foreach (var instance in lstRis)
                {
                    MetadataInstancesListGridViewModel item = new MetadataInstancesListGridViewModel();

                    // The workflow target operation for the instance's event trigger is looked up
                    // per instance and handed to Load along with the value-list choice service.
                    string workflowTargetEventName = _workflowEngine.GetTargetOperationOfEventTrigger(instance.EventTriggerId);
                    item.Load(_translationContext, instance, fields, _fieldValueEvaluator, _dataTypeConversionManager, GetService<CalreVik.BLL.Core.Services.Abstractions.ValueList.IValueListChoiceService>(), workflowTargetEventName);
                    instanceList.Add(item);
                }
            }

           
            foreach (var item in instanceList)
            {
                var metadataId = item.Id;
                var fields = item.Fields;
                var fieldValue = item.FieldValues;
                // Inner join of the item's fields with its values on field id; both key selectors
                // build an anonymous type with one property named Value, so keys compare by the
                // id. A field with no value is dropped, so its key is absent from the row.
                var joinedFiels = fields.Join(fieldValue, f => new { f.Id.Value }, fv => new { Value = fv.FieldId }, (f, fv) => new FieldAndValue { FiledName = f.InternalName.Replace(" ", string.Empty),FieldValue= fv.Value.ToString() ,FieldId = $"m{f.Id.ToString()}" });

                // ToDictionary throws if two joined values share a field id.
                var valuesByFieldId = joinedFiels.ToList().ToDictionary(x => x.FieldId, x => x.FieldValue);
                // The keys written above all start with a lowercase "m", so this entry cannot
                // collide with them.
                valuesByFieldId.Add("MetadataID", metadataId.ToString());
                resultList.Add(valuesByFieldId);
            }

            outputString = JsonConvert.SerializeObject(resultList);

            return Json(resultList); ;
        }


        /// <summary>
        /// Same rows as GetMetadataInstanceList, but each one is an ExpandoObject. Kendo can then
        /// page, sort and filter the list by member name through the DataSourceRequest.
        /// </summary>
        public IActionResult GetMetadataInstanceListMVC(long id, [DataSourceRequest] DataSourceRequest request)
        {
            var rowValue = new Dictionary<string, string>();
            var columns = new List<string>();
            List<Dictionary<string, string>> actual = new List<Dictionary<string, string>>();
            // Holds the row being filled; it is replaced after each add.
            dynamic row = new ExpandoObject();
            List<ExpandoObject> resultList = new List<ExpandoObject>();
            var instanceList = new List<MetadataInstancesListGridViewModel>();
            MetadataType md = _metadataTypeService.GetById(id, false, false);

            if (md != null)
            {
                var metadataInstanceLst = _metadataInstanceSearchService.GetAllForMetadataType(md);
                MetadataStructure gridStructure =
                        _metadataStructureWithRightsService.GetGridStructureForType(md, NavigationContextManager.ActiveRoleIdsForCurrentDomain);
                var fields = gridStructure.AllFields().ToList();
                foreach (var instance in metadataInstanceLst)
                {
                    var item = new MetadataInstancesListGridViewModel();

                    string workflowTargetEventName = _workflowEngine.GetTargetOperationOfEventTrigger(instance.EventTriggerId);
                    item.Load(_translationContext, instance, fields, _fieldValueEvaluator, _dataTypeConversionManager, GetService<CalreVik.BLL.Core.Services.Abstractions.ValueList.IValueListChoiceService>(), workflowTargetEventName);
                    instanceList.Add(item);
                }
            }


            foreach (var item in instanceList)
            {
                var metadataId = item.Id;
                var fields = item.Fields;
                var fieldValue = item.FieldValues;
                var joinedFiels = fields.Join(fieldValue, f => new { f.Id.Value }, fv => new { Value = fv.FieldId }, (f, fv) => new FieldAndValue { FiledName = f.InternalName.Replace(" ", string.Empty), FieldValue = fv.Value.ToString(), FieldId = $"m{f.Id.ToString()}" });
       
                var valuesByFieldId = joinedFiels.ToList().ToDictionary(x => x.FieldId, x => x.FieldValue);
                valuesByFieldId.Add("MetadataID", metadataId.ToString());
                // Copies each key and value onto the expando as a dynamic member through its
                // dictionary interface.
                foreach (var val in valuesByFieldId)
                {
                    ((IDictionary<string, object>)row)[val.Key] = val.Value;
                }
                resultList.Add(row);
                // A fresh expando is needed for the next row; reusing the same object would make
                // every list entry the same instance holding the last row's values.
                row = new ExpandoObject();
                actual.Add(valuesByFieldId);

            }

            // Kendo applies the request's paging, sorting and filtering to the expandos before
            // serializing.
            return Json(resultList.ToDataSourceResult(request));
        }


    


    /// <summary>
    /// Walks a filter tree and marks every simple filter as comparing strings. Composite filters
    /// are handled by recursing into their children, so nested groups of any depth are reached. An
    /// empty sequence does nothing.
    /// </summary>
    private void ModifyFilters(IEnumerable<IFilterDescriptor> filters)
        {
            if (filters.Any())
            {
                foreach (var filter in filters)
                {
                    var descriptor = filter as FilterDescriptor;
                    if (descriptor != null)
                    {
                        descriptor.MemberType = typeof(string);
                    }
                    else if (filter is CompositeFilterDescriptor)
                    {
                        ModifyFilters(((CompositeFilterDescriptor)filter).FilterDescriptors);
                    }
                }
            }
        }

        /*** Gets the data and converts it to JSON**/
        public ActionResult Orders_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Produces 50 orders, ids 0 to 49. For i = 3: Freight is 30, OrderDate is three days
            // from now, and ShipName is "ShipName 3". ToDataSourceResult then applies the grid's
            // request.
            IEnumerable<OrderViewModel> result = Enumerable.Range(0, 50)
                .Select(i => new OrderViewModel
                {
                    OrderID = i,
                    Freight = i * 10,
                    OrderDate = DateTime.Now.AddDays(i),
                    ShipName = "ShipName " + i,
                    ShipCity = "ShipCity " + i
                });

            return Json(result.ToDataSourceResult(request));
        }

        public ActionResult Orders_Read2([DataSourceRequest] DataSourceRequest request)
        {
            // Range(1, 1) yields only i = 1, so this returns one order with OrderID 100, Freight
            // 10, "ShipName 100" and "ShipCity 100".
            IEnumerable<OrderViewModel> result = Enumerable.Range(1, 1)
                .Select(i => new OrderViewModel
                {
                    OrderID = i * 100,
                    Freight = i * 10,
                    OrderDate = DateTime.Now.AddDays(i),
                    ShipName = "ShipName " + i * 100,
                    ShipCity = "ShipCity " + i * 100
                });

            return Json(result.ToDataSourceResult(request));
        }
    }
}
