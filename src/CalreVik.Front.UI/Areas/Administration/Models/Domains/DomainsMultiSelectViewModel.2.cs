using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    /// <summary>
    /// Liste des étiquettes pour le multiselect 
    /// </summary>
    public class DomainsMultiSelectViewModel
    {
        /// <summary>
        /// Option for the domain multiselect; the id is kept as text.
        /// </summary>
        public DomainsMultiSelectViewModel()
        {
           
        }

        public string? DomainLabel { get; set; }

        /// <summary>
        /// Id du domaine
        /// </summary>
        public string? Id { get; set; }

        /// <summary>
        /// charge les domaines pour les domaines multiselect
        /// </summary>
        public void LoadDomainsForMultiSelect(Domain domain)
        {
            // Throws when the domain has no id, so every option carries a value.
            Id = domain.Id.GetValueOrThrow().ToString();
            DomainLabel = domain.GetLabel();
        }
    }
}
