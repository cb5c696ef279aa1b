/*
 * Flattens an association element definition into nullable IDs and display labels for the CSV
 * import screens. Load copies the IDs from the entity and takes the link termination label from
 * the entity itself. The metadata type label is fetched through a metadata type service, which is
 * resolved from the global container when the object is constructed.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Services.Abstractions;
namespace CalreVik.Front.BLL.ImportCsvModelService
{
    public class AssociationElementDefinitionViewModel
    {
        private readonly IMetadataTypeService _metadataTypeService;

       
        public AssociationElementDefinitionViewModel()
        {
            // Resolving from the static container lets a parameterless constructor work anywhere,
            // but DependencyLocator.Container must be built before any instance is created.
            _metadataTypeService = DependencyLocator.Container.Resolve<IMetadataTypeService>();
        }
        public long? Id { get; set; }
        public long? AssociationDefinitionId { get; set; }
        public long? MetadataTypeId { get;  set; }
        public long? AssociationLinkTerminationId { get; set; }
        public string LinkTerminationLabel { get; set; }
        public string MetadataTypeLabel { get; set; }

        public void Load(AssociationElementDefinition associationElementDefinition)
        {
            Id = associationElementDefinition.Id;
            AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
            MetadataTypeId = associationElementDefinition.MetadataTypeId;
            AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;
            LinkTerminationLabel = associationElementDefinition.AssociationLinkTermination.GetLabel();
            if (associationElementDefinition.MetadataType != null)
            {
                // This runs only when the MetadataType navigation is loaded, yet the label is read
                // from the service by MetadataTypeId. The message given to GetValueOrThrow names
                // the element's ID for the case where that ID is absent.
                MetadataTypeLabel = _metadataTypeService.GetById(MetadataTypeId.GetValueOrThrow($"Impossible to retrieve the ID of metadataType for associationElementDefinition with ID {associationElementDefinition.Id}"))!.GetLabel();
            }
        }
    }
}
