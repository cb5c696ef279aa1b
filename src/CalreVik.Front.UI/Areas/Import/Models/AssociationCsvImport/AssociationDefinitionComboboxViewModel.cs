/*
 * Builds one combobox entry for an association definition: the definition's id is the value and
 * its label is the text. It also builds one child entry per element definition, each holding the
 * metadata type label, the link termination label and the metadata type id. Load puts the elements
 * whose metadata type matches the given type and that are parent or source ahead of the others.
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
	public class AssociationDefinitionComboboxViewModel : ComboboxSuggestionViewModel
	{
		public AssociationDefinitionComboboxViewModel()
		{
			// Load casts Elements back to List to append to it, so anything assigned through the
			// setter must also be a List, or Load throws InvalidCastException.
			Elements = new List<AssociationElementDefinitionComboboxViewModel>();
		}

		public IEnumerable<AssociationElementDefinitionComboboxViewModel> Elements { get; set; }

		public void Load(AssociationDefinition associationDefinition, MetadataType metadataType)
		{
			// Reading Value means the definition must already carry an Id.
			Value = associationDefinition.Id.Value;
			// The cast picks the ILanguage overload of GetLabel when the argument is null.
			Text = associationDefinition.GetLabel((ILanguage)null);

			// Ordering descending on a boolean puts true first, and LINQ ordering is stable:
			// elements [A (other type), B (match, parent), C (match, not parent)] come out as [B,
			// A, C].
			foreach (var element in associationDefinition.ElementDefinitions.OrderByDescending(aed => aed.MetadataTypeId == metadataType.Id && aed.IsParentOrSource))
			{
				AssociationElementDefinitionComboboxViewModel associationElementDefinitionViewModel = new AssociationElementDefinitionComboboxViewModel(element.MetadataType.GetLabel(), element.AssociationLinkTermination.GetLabel(), element.MetadataTypeId.Value);

				((List<AssociationElementDefinitionComboboxViewModel>)Elements).Add(associationElementDefinitionViewModel);
			};
		}
	}

	public class AssociationElementDefinitionComboboxViewModel
	{
		public AssociationElementDefinitionComboboxViewModel(string metadataTypeLabel, string linkTerminationLabel, long metadataTypeId)
		{
			MetadataTypeLabel = metadataTypeLabel;
			LinkTerminationLabel = linkTerminationLabel;
			MetadataTypeId = metadataTypeId;
		}

		public string LinkTerminationLabel { get; set; }

		public string MetadataTypeLabel { get; set; }

		public long MetadataTypeId { get; set; }
	}
}
