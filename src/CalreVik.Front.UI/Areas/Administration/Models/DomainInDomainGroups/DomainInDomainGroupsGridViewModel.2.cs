using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups
{
    /// <summary>
    /// Grid row linking one domain to one parent domain group.
    /// </summary>
    public class DomainInDomainGroupsGridViewModel
    {
        public DomainInDomainGroupsGridViewModel()
        {

        }

        /// <summary>
        /// Label du domain
        /// </summary>
        public string? DomainLabel { get; set; }

        /// <summary>
        /// Label du domain groupe parent
        /// </summary>
        public string? DomainGroupLabel { get; set; }

        /// <summary>
        /// Id du domain in domain groupes
        /// </summary>
        public long DomainInDomainGroupId { get; set; }

        /// <summary>
        /// Id du domain
        /// </summary>
        public long DomainId { get; set; }

        /// <summary>
        /// Id du domain groupe parent
        /// </summary>
        public long DomainGroupId { get; set; }

        /// <summary>
        /// The three arguments are read separately, so the caller must pass the domain and group
        /// named by the link. Missing ids throw, either through GetValueOrThrow or through Value.
        /// </summary>
        public void LoadDomainInDomainGroups(Domain domain, DomainInDomainGroup domainInDomainGroup, DomainGroup domainGroup)
        {
            DomainInDomainGroupId = domainInDomainGroup.Id.GetValueOrThrow();
            DomainId = domainInDomainGroup.DomainId.Value;
            DomainLabel = domain.GetLabel();

            //Domain group
            DomainGroupId = domainGroup.Id.GetValueOrThrow();
            DomainGroupLabel = domainGroup.GetLabel();
        }
    }
}
