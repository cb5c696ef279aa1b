/*
 * Carries only the id of a metadata type, with no logic.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    public class TransferDomainViewModel
    {
        public long MetadataTypeId { get; set; }
    }
}
