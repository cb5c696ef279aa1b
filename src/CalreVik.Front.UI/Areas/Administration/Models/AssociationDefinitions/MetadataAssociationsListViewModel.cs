/*
 * Carries only an optional association definition id for the list view. Its constructor and Load
 * set nothing.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions
{
    public class MetadataAssociationsListViewModel
    {
        public MetadataAssociationsListViewModel()
        {

        }
        public long? AssociationDefinitionId { get; set; }

        public void Load()
        {
            
        }
    }
}
