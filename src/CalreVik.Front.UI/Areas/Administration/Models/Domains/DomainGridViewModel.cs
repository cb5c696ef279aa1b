/*
 * Builds one grid row for a domain. LoadDomain copies the entity's label, description and flags.
 * It then asks the domain management service for the domain's user count and the domain group
 * service for the groups that contain it. Both service calls read the Id property set first, so
 * that assignment must stay ahead of them.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Security.DomainGroupManagement;
using CalreVik.BLL.Services.Security.DomainManagement;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    public class DomainGridViewModel
    {
        private readonly IUITranslationProvider _translationProvider;
        private readonly IDomainManagementService _domainManagementService;
        private readonly IDomainGroupManagementService _domainGroupManagementService;

        /// <summary>
        /// This constructor leaves all three services null, so its instances can only have their
        /// properties set directly. LoadDomain needs the three-argument constructor.
        /// </summary>
        public DomainGridViewModel()
        {

        }

        public DomainGridViewModel(
            IUITranslationProvider translationProvider,
            IDomainManagementService domainManagementService,
            IDomainGroupManagementService domainGroupManagementService)
        {
            _translationProvider = translationProvider;
            _domainManagementService = domainManagementService;
            _domainGroupManagementService = domainGroupManagementService;
        }

        public void LoadDomain(Domain domain)
        {
            // A null domain Id becomes 0, and the user count and group lookup below then run with
            // 0.
            Id = domain.Id.GetValueOrDefault();
            InternalName = domain.GetLabel();
            Description = domain.GetDescription();
            IsDeleted = domain.IsDeleted;
            IsCommon = domain.IsCommon;
            NumberOfUsers = _domainManagementService.GetNumberOfUsersByDomain(Id);

            // On ajoute la liste des groupe de domaine de ce domaine
            var domainGroupList = _domainGroupManagementService.GetDomainsGroupsContainingDomain(Id);

            // Group labels are joined with " | ", so two groups give "A | B" and an empty group
            // list gives an empty string.
            DomainGroups = string.Join(" | ",domainGroupList.Select(dg=>dg.GetLabel()));
        }

        public long Id { get; set; }
        public string InternalName { get; set; }
        public string Description { get; set; }
        public int NumberOfUsers { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsCommon { get; set; }
        public string DomainGroups { get; set; }
    }
}
