/*
 * Turns an AssociationDefinition into a grid row: its id, its localized label and description, the
 * label of its link type, and its visibility and user-deletable flags.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions
{
    public class MetadataAssociationGridViewModel
    {
        public MetadataAssociationGridViewModel() { }

        public long? Id { get; set; }

        public string LabelName { get; set; }

        public string LabelDescription { get; set; }

        public string AssociationLinkTypeLabel { get; set; }

        public bool IsVisible { get; set; }
        public bool UserDeletable { get; set; }


        public void Load(AssociationDefinition associationDefinition)
        {
            Id = associationDefinition.Id;
            LabelName = associationDefinition.GetLabel();
            LabelDescription = associationDefinition.GetDescription();
            // AssociationLinkType is dereferenced directly, so the definition must come with its
            // link type loaded, or this line throws NullReferenceException.
            AssociationLinkTypeLabel = associationDefinition.AssociationLinkType.GetLabel();
            UserDeletable = associationDefinition.UserDeletable;
            IsVisible = associationDefinition.IsVisible;

        }
    }
}
