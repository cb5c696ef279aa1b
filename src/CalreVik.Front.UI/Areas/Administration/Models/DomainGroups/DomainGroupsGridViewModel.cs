/*
 * Builds one grid row for a domain group, including the labels of its sub-domains, which are
 * fetched from the domain group management service. LoadDomainGroup needs that service, so only
 * the constructor that takes it can run it.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Security.DomainGroupManagement;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainGroups
{
    public class DomainGroupsGridViewModel
    {
        private readonly IDomainGroupManagementService _domainGroupManagementService;

        public DomainGroupsGridViewModel()
        {
        }

        public DomainGroupsGridViewModel(IDomainGroupManagementService domainGroupManagementService)
        {
            _domainGroupManagementService = domainGroupManagementService;
        }

        public void LoadDomainGroup(DomainGroup domainGroup)
        {
            // A group with no id gets Id 0, and that 0 is then passed to GetAllSubDomains.
            Id = domainGroup.Id.GetValueOrDefault();
            DomainGroupLabel = domainGroup.GetLabel();
            Description = domainGroup.GetDescription();
            // Labels are joined with "|", so two sub-domains labelled Sales and Support give
            // "Sales|Support". No sub-domains give an empty string.
            DomainsInDomainGroup = string.Join("|", _domainGroupManagementService.GetAllSubDomains(Id).Select(x => x.GetLabel()));
        }

        public long Id { get; set; }

        public string DomainGroupLabel { get; set; }

        public string Description { get; set; }

        public string DomainsInDomainGroup { get; set; }
    }
}
