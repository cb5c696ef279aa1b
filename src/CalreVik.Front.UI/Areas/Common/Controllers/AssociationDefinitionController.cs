/*
 * Serves the JSON data for an association-definition combobox. It looks up a metadata type and an
 * association definition by their IDs through the two injected services, then fills an
 * AssociationDefinitionComboboxViewModel from both. If either ID is missing, the view model is
 * serialized as freshly constructed.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class AssociationDefinitionController : CalreVikControllerBase
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionService _associationDefinitionService;

        public AssociationDefinitionController(IMetadataTypeService metadataTypeService,
            IAssociationDefinitionService associationDefinitionService)
        {
            _metadataTypeService = metadataTypeService;
            _associationDefinitionService = associationDefinitionService;
        }

        public IActionResult GetAssociationDefinition(long? associationDefinitionId, long? metadataTypeId)
        {
            var associationDefinitionComboboxViewModel = new AssociationDefinitionComboboxViewModel();
            // Both IDs are needed because Load takes both entities, so a request with only one of
            // them gets the unloaded model rather than a half-filled one.
            if (!associationDefinitionId.HasValue || !metadataTypeId.HasValue)
            {
                return new JsonResult(associationDefinitionComboboxViewModel);
            }

            var metadataType = _metadataTypeService.GetById(metadataTypeId.Value);
            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId.Value);
            // Whatever the services return for unknown IDs is handed to Load as is; nothing here
            // checks for null.
            associationDefinitionComboboxViewModel.Load(associationDefinition, metadataType);

            return new JsonResult(associationDefinitionComboboxViewModel);
        }
    }
}
