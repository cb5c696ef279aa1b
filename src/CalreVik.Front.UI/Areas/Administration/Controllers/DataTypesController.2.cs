/*
 * Provides one JSON endpoint that lists the data types available for metadata fields, in the order
 * the data type service returns them.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Models.Shared.Metadata;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Custom_Metadata")]
    public class DataTypesController : CalreVikControllerBase
    {
        private readonly IDataTypeService _dataTypeService;

        public DataTypesController(IDataTypeService dataTypeService)
        {
            _dataTypeService = dataTypeService;
        }

        public IActionResult GetAllDataTypesForFields()
        {
            var dataTypes = _dataTypeService.GetAllForFieldsOrdered();
            var result = new List<DataTypeViewModel>();
            // Each entity is copied into a new DataTypeViewModel through Load; an empty source
            // yields an empty JSON array.
            foreach (var dataType in dataTypes)
            {
                var dt = new DataTypeViewModel();
                dt.Load(dataType);
                result.Add(dt);
            }
            return Json(result);
        }
    }
}
