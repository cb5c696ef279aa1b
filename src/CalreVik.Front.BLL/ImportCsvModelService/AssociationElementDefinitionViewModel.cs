/*
 * Fills a flat view model from an association element definition entity. Load copies the ids and
 * turns the link termination into a label. When the entity carries a metadata type, it fetches
 * that type through the service resolved at construction and reads its label.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.BLL.ImportCsvModelService
{
    public class AssociationElementDefinitionViewModel
    {
        private readonly IMetadataTypeService _metadataTypeService;

        /// <summary>
        /// Resolves the metadata type service from the global container, so the container must be
        /// built before any instance is created.
        /// </summary>
        public AssociationElementDefinitionViewModel()
        {
            _metadataTypeService = DependencyLocator.Container.Resolve<IMetadataTypeService>();
        }
        public long? Id { get; set; }
        public long? AssociationDefinitionId { get; set; }
        public long? MetadataTypeId { get; set; }
        public long? AssociationLinkTerminationId { get; set; }
        public string LinkTerminationLabel { get; set; }
        public string MetadataTypeLabel { get; set; }

        public void Load(AssociationElementDefinition associationElementDefinition)
        {
            this.Id = associationElementDefinition.Id;
            this.AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
            this.MetadataTypeId = associationElementDefinition.MetadataTypeId;
            this.AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;
            // Calls GetLabel on the link termination with no null check, so Load expects it to be
            // set.
            this.LinkTerminationLabel = associationElementDefinition.AssociationLinkTermination.GetLabel();

            if(associationElementDefinition.MetadataType != null)
            {
                // Uses the copied MetadataTypeId rather than the navigation object. If that id is
                // null, GetValueOrThrow throws with the entity id in its message.
                this.MetadataTypeLabel =
                    _metadataTypeService.GetById(
                        MetadataTypeId.GetValueOrThrow("Impossible to retrieve the ID of metadataType for associationElementDefinition with ID " + associationElementDefinition.Id),
                        false, false
                        )!.GetLabel();
            }
        }
    }
}
