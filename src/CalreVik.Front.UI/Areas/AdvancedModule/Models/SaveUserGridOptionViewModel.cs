/*
 * Carries a domain's label and optional id, with no logic.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    public class SaveUserGridOptionViewModel
    {
        public string DomainLabel { get; set; }
        public long? DomainId { get; set; }
    }
}
