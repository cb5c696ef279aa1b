using System;
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups
{
    /// <summary>
    /// Identifies the domain group shown in a window.
    /// </summary>
    public class DomainGroupsWindowViewModel
    {
        /// <summary>
        /// Id du groupe de domaines
        /// </summary>
        public Int64? DomainGroupId { get; set; }
        /// <summary>
        /// Le label du groupe de domaines
        /// </summary>
        public string? DomainGroupLabel { get; set; }


        /// <summary>
        /// Charger le groupe de domaines dans le modèle
        /// </summary>
        /// <param name="domainGroup"></param>
        public void LoadDomainGroupForWindow(DomainGroup domainGroup)
        {
            // Copied as is, so a group with no id leaves DomainGroupId null.
            DomainGroupId = domainGroup.Id;
            DomainGroupLabel = domainGroup.GetLabel();
        }
    }
}
