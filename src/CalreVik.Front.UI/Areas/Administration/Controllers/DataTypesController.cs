/*
 * Returns as JSON the data types offered for metadata fields. Each entity from
 * GetAllForFieldsOrdered is loaded into a DataTypeViewModel, keeping the service's order.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Models.Shared.Metadata;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
	[Area("Administration")]
	[FeatureRequirement("Custom_Metadata")]
	public class DataTypesController: CalreVikControllerBase
	{
		private readonly IDataTypeService _dataTypeService;

		public DataTypesController(IDataTypeService dataTypeService)
		{
			this._dataTypeService = dataTypeService;
		}

		public IActionResult GetAllDataTypesForFields()
		{
			var dataTypesDb = _dataTypeService.GetAllForFieldsOrdered();
			var dataTypesVmList = new List<DataTypeViewModel>();

			foreach (var dataType in dataTypesDb)
			{
				var dataTypesVm = new DataTypeViewModel();
				dataTypesVm.Load(dataType); // Chargement de l'object provenat de la BD
				dataTypesVmList.Add(dataTypesVm); // Ajout à liste d'objet provenant de la BD
			}

			// With no data types, the response is an empty JSON array.
			return Json(dataTypesVmList);
		}
	}
}
