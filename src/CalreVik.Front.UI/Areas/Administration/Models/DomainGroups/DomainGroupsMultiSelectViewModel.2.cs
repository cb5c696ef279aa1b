using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Framework.Extensions;
using System;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainGroups
{
    /// <summary>
    /// Liste des étiquettes pour le multiselect 
    /// </summary>
    public class DomainGroupsMultiSelectViewModel
    {
        /// <summary>
        /// Option for the domain group multiselect.
        /// </summary>
        public DomainGroupsMultiSelectViewModel()
        {

        }


        /// <summary>
        /// Label de la domain group
        /// </summary>
        public string? DomainGroupLabel { get; set; }

        /// <summary>
        /// Id de la domain group
        /// </summary>
        public Int64 DomainGroupId { get; set; }

        public void LoadDomainGroupsForMultiSelect(DomainGroup domainGroup)
        {
            // Throws when the group has no id, so every option has a real value.
            DomainGroupId = domainGroup.Id.GetValueOrThrow();
            DomainGroupLabel = domainGroup.GetLabel();
        }
    }
}
