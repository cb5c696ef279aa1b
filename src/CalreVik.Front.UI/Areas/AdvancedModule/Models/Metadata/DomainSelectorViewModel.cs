/*
 * Builds the items of a domain filter from a list of domains and marks the current domain as the
 * selected one.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Front.BLL.PortalMenu;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models.Metadata
{
    public class DomainSelectorViewModel
    {
        public DomainSelectorViewModel() 
        { 
            Domains = new List<DomainFilterItemViewModel>();
            SelectedDomainIds = new List<string>();
        }

        public List<DomainFilterItemViewModel> Domains { get; set; }
        public List<string> SelectedDomainIds { get; set; }

        /// <summary>
        /// Each domain becomes an item keyed by its id as text, and the current one is disabled yet
        /// selected: domains 3 and 5 with current 5 give 3 enabled, 5 disabled and
        /// SelectedDomainIds ["5"]. Calls append, and a null list throws in the foreach.
        /// </summary>
        public void LoadDomains(List<Domain> domains, long currentDomainId)
        {
            foreach (var domain in domains)
            {
                Domains.Add(new DomainFilterItemViewModel()
                {
                    Value = domain.Id.ToString(),
                    Label = domain.GetLabel(),
                    Enabled = domain.Id != currentDomainId
                });

                if (domain.Id == currentDomainId)
                {
                    SelectedDomainIds.Add(domain.Id.ToString());
                }
            }
        }
    }
}
