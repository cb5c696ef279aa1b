/*
 * Copies an association element definition's ids into a view-layer object. A nested metadata type
 * view model is built only when the entity's MetadataType navigation is present.
 */
using CalreVik.BLL.Core.Entities.Abstractions.Classes;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport
{
	public class AssociationElementDefinitionViewModel
	{
		public AssociationElementDefinitionViewModel()
		{
		}

		public long? Id { get; set; }

		public long? AssociationDefinitionId { get; set; }

		public long? MetadataTypeId { get; set; }

		public long? AssociationLinkTerminationId { get; set; }

		public MetadataTypeViewModel MetadataType { get; set; }

		public void Load(AssociationElementDefinition associationElementDefinition)
		{
			Id = associationElementDefinition.Id;
			AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
			MetadataTypeId = associationElementDefinition.MetadataTypeId;
			AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;

			// When the navigation is not loaded, MetadataType is left as it was, which is null on
			// a fresh instance, while MetadataTypeId is still filled from the entity.
			if (!(associationElementDefinition.MetadataType is null))
			{
				var metadtataTypeViewModel = new MetadataTypeViewModel();
				metadtataTypeViewModel.Load(associationElementDefinition.MetadataType);
				MetadataType = metadtataTypeViewModel;
			}
		}
	}
}
