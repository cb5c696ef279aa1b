/*
 * Holds a domain's nullable id and label for a window, both copied straight from the Domain
 * entity.
 */
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups
{
    public class DomainsWindowViewModel
    {
        public long? DomainId { get; set; }

        public string DomainLabel { get; set; }

        public void LoadDomainForWindow(Domain domain)
        {
            DomainId = domain.Id;
            DomainLabel = domain.GetLabel();
        }
    }
}
