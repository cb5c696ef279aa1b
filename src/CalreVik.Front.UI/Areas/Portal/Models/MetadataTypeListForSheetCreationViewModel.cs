/*
 * Builds the options offered when creating a new sheet linked to an existing metadata instance.
 * Each association element definition becomes one option whose value is its metadata type id and
 * whose link opens the portal card-creation action, prefilled with the definition, the origin
 * instance, that instance's domain and the breadcrumb. Construct the model, then call Load.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Navigation;

namespace CalreVik.Front.UI.Areas.Portal.Models
{
    public class MetadataTypeListForSheetCreationViewModel
    {
        private readonly UriGenerator _uriGenerator;
        private readonly IMetadataInstanceService _metadataInstanceService;
        
        /// <summary>
        /// Starts empty and only grows: each Load call appends, it never clears.
        /// </summary>
        public List<AssociationDefinitionSelectListItem> AssociationDefinitions { get; }
        
        public MetadataTypeListForSheetCreationViewModel(
            UriGenerator uriGenerator,
            IMetadataInstanceService metadataInstanceService)
        {
            _uriGenerator = uriGenerator;
            _metadataInstanceService = metadataInstanceService;
            AssociationDefinitions = new List<AssociationDefinitionSelectListItem>();
        }

        public void Load(IList<AssociationElementDefinition> elementDefinitions, long originMetadataId, string portalBreadCrumb)
        {
            // The origin instance's domain is looked up once, before the loop, and shared by every
            // generated link.
            var originMetadataDomainId = _metadataInstanceService.GetById(originMetadataId).GetDomainId();
            
            foreach (var e in elementDefinitions)
            {
                // The text joins the type label and the termination label, so a type labelled
                // Contract with termination Owner shows "Contract (Owner)". An element without an
                // association definition id throws and stops the loading part way.
                var d = new AssociationDefinitionSelectListItem()
                {
                    Text = $"{e.MetadataType.GetLabel()} ({e.AssociationLinkTermination.GetLabel()})",
                    Value = e.MetadataTypeId.ToString(),
                    LinkToMetadataCreation = _uriGenerator.GetUriByAction(
                        "MetadataInstanceCreateCard",
                        "PortalMetadata",
                        new
                        {
                            areaLabel = "Portal",
                            metadataTypeId = e.MetadataTypeId.ToString(),
                            associationDefinitionId = e.AssociationDefinitionId.GetValueOrThrow(),
                            InitialMetadataInstanceId = originMetadataId,
                            portalBreadCrumb = portalBreadCrumb,
                            originMetadataDomainId = originMetadataDomainId
                        })
                };
                
                AssociationDefinitions.Add(d);
            }
        }
    }
}
