/*
 * Grid row for a domain. LoadDomain copies the entity's own fields, asks the domain management
 * service for the user count, and asks the domain group service for the groups that contain the
 * domain. It needs the three-service constructor, because the parameterless one leaves every
 * service null. The translation provider is stored but LoadDomain does not read it.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Security.DomainGroupManagement;
using CalreVik.BLL.Services.Security.DomainManagement;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    /// <summary>
    /// Liste des domaines
    /// </summary>
    public class DomainGridViewModel
    {
        public DomainGridViewModel()
        {

        }
        public DomainGridViewModel(IUITranslationProvider translationProvider, IDomainManagementService domainManagementService, IDomainGroupManagementService domainGroupManagementService)
        {
            _translationProvider = translationProvider;
            _domainManagementService = domainManagementService;
            _domainGroupManagementService = domainGroupManagementService;
        }

        private readonly IUITranslationProvider _translationProvider;
        private readonly IDomainManagementService _domainManagementService;
        private readonly IDomainGroupManagementService _domainGroupManagementService;


        public void LoadDomain(Domain domain)
        {
            // A missing id becomes 0, and both service lookups then run with 0.
            Id = domain.Id.GetValueOrDefault();
            InternalName = domain.GetLabel();
            Description = domain.GetDescription();
            IsDeleted = domain.IsDeleted;
            IsCommon = domain.IsCommon;
            NumberOfUsers = _domainManagementService.GetNumberOfUsersByDomain(this.Id);
            var domainGroups = _domainGroupManagementService.GetDomainsGroupsContainingDomain(Id);
            // Labels are joined with space-pipe-space, so groups North and South give "North |
            // South", and no groups give an empty string.
            this.DomainGroups = string.Join(" | ", domainGroups.Select(dg => dg.GetLabel()));
        }

        public long Id { get; set; }

        public string? InternalName { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string? Description { get; set; }

        public int NumberOfUsers { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsCommon { get; set; }

        /// <summary>
        /// Set only by LoadDomain, and null before it runs.
        /// </summary>
        public string DomainGroups { get; set; }

    }
}
