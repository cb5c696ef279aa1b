namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    /// <summary>
    /// Input for deleting a domain, with an optional domain to transfer to.
    /// </summary>
    public class DomainDeleteViewModel
    {
        /// <summary>
        /// Label du domaine
        /// </summary>
        public string DomainLabel { get; set; }

        public long? Id { get; set; }

        /// <summary>
        /// Id du domaine de transfert
        /// </summary>
        public long? TransferDomainId { get; set; }
    }
}
