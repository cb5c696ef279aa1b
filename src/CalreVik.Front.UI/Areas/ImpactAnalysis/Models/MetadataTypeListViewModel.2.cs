namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// Model to MetadataTypeList
    /// </summary>
    public class MetadataTypeListViewModel
    {
        /// <summary>
        /// Metadata domain id
        /// </summary>
        public long idDomain { get; set; }
       
    }
}
