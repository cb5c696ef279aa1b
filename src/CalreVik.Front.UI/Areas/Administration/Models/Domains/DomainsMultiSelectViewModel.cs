/*
 * Turns a domain into a string Id and label pair for a multi-select list.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    public class DomainsMultiSelectViewModel
    {
        public DomainsMultiSelectViewModel()
        {
        }

        public string DomainLabel { get; set; }
        public string Id { get; set; }
        public void LoadDomainsForMultiSelect(Domain domain)
        {
            // The numeric Id is stored as text, so 42 becomes "42".
            Id = domain.Id.GetValueOrThrow().ToString();
            DomainLabel = domain.GetLabel();
        }
    }

}
