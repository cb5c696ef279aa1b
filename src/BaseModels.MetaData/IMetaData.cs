/*
 * Descriptive properties that every metadata node carries, implemented by AbstractMetaData. This
 * contract does not include the Source, Target or error lists.
 */
namespace BaseModels.MetaData {
    public interface IMetaData {
       
        string Name { get; set; }
        string Description { get; set; }
        string Location { get; set; }
        string Technology { get; set; }
        string UID { get; set; }
        string Author { get; set; }
        string CreationDate { get; set; }
        string Modifier { get; set; }
        string ModifiedDate { get; set; }
        string Comment { get; set; }
        int Domaine { get; set; }  

        public bool CreateIde { get; set; } 
         
    }
}
