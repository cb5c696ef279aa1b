/*
 * Holds the data for deleting one domain: its Id and label, plus an optional TransferDomainId that
 * stays null when none is given.
 */
using CalreVik.BLL.Services.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    public class DomainDeleteViewModel
    {
        public string DomainLabel { get; set; }
        public long? Id { get; set; }

        public long? TransferDomainId { get; set; }

        public DomainDeleteViewModel()
		{ }
    }
}
