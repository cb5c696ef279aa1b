/*
 * Builds the combobox entry for one association definition during association CSV import. Load
 * sets the entry's value to the definition id and its text to the definition label. It then turns
 * each element definition into a small view model that holds the metadata type label, the link
 * termination label and the metadata type id. Elements that fit the chosen metadata type are
 * listed first.
 */
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport
{
    public class AssociationDefinitionComboboxViewModel : ComboboxSuggestionViewModel
    {
        public AssociationDefinitionComboboxViewModel() : base()
        {
            // Elements starts as an empty List because Load adds to it through a cast to List, so
            // it must still hold a List when Load runs.
            Elements = new List<AssociationElementDefinitionComboboxViewModel>();
        }

        public IEnumerable<AssociationElementDefinitionComboboxViewModel> Elements { get; set; }

        public void Load(AssociationDefinition associationDefinition, MetadataType metadataType)
        {
            Value = associationDefinition.Id.Value;
            Text = associationDefinition.GetLabel();
            // Sorting descending on a bool puts true first, and OrderByDescending keeps the
            // original order among equal keys. For example, with elements [A: type 5, B: type 7
            // parent] and metadataType id 7, the order becomes B, A. Load only appends and never
            // clears, so a second call adds a second set of elements.
            foreach (AssociationElementDefinition aed in associationDefinition.ElementDefinitions.OrderByDescending(aed => aed.MetadataTypeId == metadataType.Id && aed.IsParentOrSource))
            {
                // The metadata type and link termination are read through navigation properties,
                // so both must be loaded on each element definition.
                AssociationElementDefinitionComboboxViewModel elem = new AssociationElementDefinitionComboboxViewModel(aed.MetadataType.GetLabel(), aed.AssociationLinkTermination.GetLabel(), aed.MetadataTypeId.Value);
                ((List<AssociationElementDefinitionComboboxViewModel>)Elements).Add(elem);
            }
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
