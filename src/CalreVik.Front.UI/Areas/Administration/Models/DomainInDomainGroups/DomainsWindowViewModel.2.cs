using CalreVik.BLL.Core.Entities.Domains;
using System;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups
{
    /// <summary>
    /// Identifies the domain shown in a window.
    /// </summary>
    public class DomainsWindowViewModel
    {
        /// <summary>
        /// Id du domain
        /// </summary>
        public Int64? DomainId { get; set; }
        /// <summary>
        /// Le label du domain
        /// </summary>
        public string? DomainLabel { get; set; }


        /// <summary>
        /// Charger le domain dans le modèle
        /// </summary>
        /// <param name="domain"></param>
        public void LoadDomainForWindow(Domain domain)
        {
            // Copied as is, so a domain with no id leaves DomainId null.
            DomainId = domain.Id;
            DomainLabel = domain.GetLabel();
        }
    }
}
