/*
 * Serves the Administration association-definition editor. It returns the partial view used to add
 * an element definition, and it returns link types and metadata types as JSON id/label pairs for
 * the pickers. Two POST actions share AssociationStructureSaveViewModel: one asks the search
 * service whether a matching definition already exists, the other saves a new definition. Both
 * resolve the posted metadata type ids through the metadata type service. The save action returns
 * a redirect URL together with the saved id, so the client can navigate on its own.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Custom_Association")]
    public class AssociationsCommonController : CalreVikControllerBase
    {
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly IAssociationDefinitionManagementService _associationDefinitionManagementService;
        private readonly IAssociationLinkTerminationService _linkTerminationService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public AssociationsCommonController(
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataTypeService metadataTypeService,
            IAssociationDefinitionManagementService associationDefinitionManagementService,
            IAssociationLinkTerminationService linkTerminationService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IMetadataTypeManagementService metadataTypeManagementService
        )
        {
            _associationLinkTypeService = associationLinkTypeService;
            _metadataTypeService = metadataTypeService;
            _associationDefinitionManagementService = associationDefinitionManagementService;
            _linkTerminationService = linkTerminationService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        public IActionResult AddAssociationElementDefinition()
        {
            return PartialView("_AddAssociationElementDefinition");
        }

        public IActionResult GetAllAssociationLinkTypes()
        {
            // The list is materialised before projection, so the client receives objects shaped
            // like { AssociationLinkTypeId, AssociationLinkTypeLabelName }, with the label taken
            // from GetLabel.
            var assocLinkTypes = _associationLinkTypeService.GetAllOrdered().ToList();
            return Json(assocLinkTypes.Select(c => new { AssociationLinkTypeId = c.Id, AssociationLinkTypeLabelName = c.GetLabel()}).ToList());
        }

        public IActionResult GetAllMetadataType()
        {
            // The response is a list of { MetadataTypeId, MetadataLabelName } objects, built from
            // the service's licensing-ordered list with true passed as its argument.
            var mts = _metadataTypeManagementService.GetAllOrderedForLicensing(true).ToList();
            return Json(mts.Select(c => new { MetadataTypeId = c.Id, MetadataLabelName = c.GetLabel()}).ToList());
        }

        public IActionResult GetAllMetadataTypesFiltered(long? selectedMetadataTypeId)
        {
            var mts = _metadataTypeManagementService.GetAllOrderedForLicensing(true).ToList();
            return Json(mts.Select(c => new { MetadataTypeId = c.Id, MetadataLabelName = c.GetLabel()}).ToList());
        }

        [HttpPost]
        public IActionResult AssociationExistsWithParameters(AssociationStructureSaveViewModel model)
        {
            // This is a deferred LINQ query, so each GetById call runs only when the search
            // service enumerates elementDefinitions.
            var elementDefinitions = model.MetadataTypeIds.Select(m => _metadataTypeService.GetById(m.MetadataTypeId));
            var assocLinkType = _associationLinkTypeService.GetById(model.AssociationLinkTypeId);
            // All terminations are loaded and then filtered in memory to those whose
            // AssociationLinkTypeId matches the resolved link type's Id.
            var linkTerminations =
                _linkTerminationService.GetAll()
                    .Where(x => x.AssociationLinkTypeId == assocLinkType.Id)
                    .ToList();

            var existingElement = _associationDefinitionSearchService
                .FindAssociationDefinitionsByAssociationElementDefinitions(elementDefinitions, linkTerminations, assocLinkType, true);

            // The client receives a bare JSON boolean: true when the search found a definition,
            // false when it returned null.
            return Json(existingElement != null);
        }

        [HttpPost]
        public IActionResult SaveAssociationElementDefinition(AssociationStructureSaveViewModel model)
        {
            // ToList runs every GetById once, before the entry is built, so MetadataTypes holds
            // resolved objects rather than a pending query.
            var elementDefinitions = model.MetadataTypeIds.Select(mt => _metadataTypeService.GetById(mt.MetadataTypeId)).ToList();
            var assocDefinitionEntry = new AssociationDefinitionEntry
            {
                AssociationLinkTypeId = model.AssociationLinkTypeId,
                LabelName = model.AssociationDefinitionLabelName,
                LabelDescription = model.AssociationDefinitionLabelDescription,
                MetadataTypes = elementDefinitions
            };

            var saveResult = _associationDefinitionManagementService.Save(assocDefinitionEntry);

            // Only the UnDeleteSuccess result selects the undelete details action. Every other
            // enum value, for example a plain success, redirects to MetadataAssociationDetails.
            var undelete = saveResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.UnDeleteSuccess;
            var redirectUrl = undelete ? Url.Action("MetadataAssociationDetailsUnDeleteSuccess", "AssociationDefinitions")
                : Url.Action("MetadataAssociationDetails", "AssociationDefinitions");

            // The Id is passed through GetValueOrThrow with a message for the case where the
            // service returns no id, so the JSON only carries the redirect when an id came back.
            return Json(new
            {
                redirect = redirectUrl,
                id = saveResult.Id.GetValueOrThrow("Id of association definition was not returned by the service")
            });
        }
    }
}
