/*
 * Grid row for a domain group. LoadDomainGroup copies the label and description, then asks the
 * management service for the group's sub-domains and joins their labels with a pipe. For example,
 * domains A and B give "A|B", and no sub-domains give an empty string.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Security.DomainGroupManagement;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainGroups
{
    /// <summary>
    /// Liste des domaines groupes
    /// </summary>
    public class DomainGroupsGridViewModel
    {
        public DomainGroupsGridViewModel()
        {

        }

        public DomainGroupsGridViewModel(IDomainGroupManagementService domainGroupManagementService)
        {
            _domainGroupManagementService = domainGroupManagementService;
        }

        public long Id { get; set; }

        public string? DomainGroupLabel { get; set; }

        public string? Description { get; set; }

        public string? DomainsInDomainGroup { get; set; }

        /// <summary>
        /// Set only by the service constructor, and LoadDomainGroup needs it.
        /// </summary>
        private readonly IDomainGroupManagementService _domainGroupManagementService;

        /// <param name="domainGroup"></param>
        public void LoadDomainGroup(DomainGroup domainGroup)
        {
            // A missing id becomes 0, and the sub-domain lookup then runs with 0.
            Id = domainGroup.Id.GetValueOrDefault();
            DomainGroupLabel = domainGroup.GetLabel();
            Description = domainGroup.GetDescription();
            DomainsInDomainGroup = string.Join("|", _domainGroupManagementService
                .GetAllSubDomains(this.Id)
                .Select(x => x.GetLabel()));
        }
    }
}
