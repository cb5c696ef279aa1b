/*
 * Carries a single domain id, named idDomain, for the metadata type list request.
 */
namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class MetadataTypeListViewModel
    {
        public long idDomain { get; set; }
    }
}
