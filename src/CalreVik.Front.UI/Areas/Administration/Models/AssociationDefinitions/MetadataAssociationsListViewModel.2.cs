/*
 * Holds only an association definition id for the associations list. Its constructor and Load
 * change nothing.
 */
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
