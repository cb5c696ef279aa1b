/*
 * Builds one grid row that links a domain to a domain group, using three entities. The link record
 * supplies its own id and the domain id, while the domain and the group supply the labels and the
 * group id.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups
{
    public class DomainInDomainGroupsGridViewModel
    {
        public DomainInDomainGroupsGridViewModel()
        {
        }

        public string DomainLabel { get; set; }

        public string DomainGroupLabel { get; set; }

        public long DomainInDomainGroupId { get; set; }

        public long DomainId { get; set; }

        public long DomainGroupId { get; set; }

        public void LoadDomainInDomainGroups(Domain domain, DomainInDomainGroup domainInDomainGroup, DomainGroup domainGroup)
        {
            DomainInDomainGroupId = domainInDomainGroup.Id.GetValueOrThrow();
            // DomainId comes from the link record, not from the domain argument, and nothing here
            // checks that they match. Value throws InvalidOperationException when the link has no
            // DomainId.
            DomainId = domainInDomainGroup.DomainId.Value;
            DomainLabel = domain.GetLabel();
            DomainGroupId = domainGroup.Id.GetValueOrThrow();
            DomainGroupLabel = domainGroup.GetLabel();
        }
    }
}
