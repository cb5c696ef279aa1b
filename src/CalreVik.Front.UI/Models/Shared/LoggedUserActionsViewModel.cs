/*
 * Carries the choices a logged user can make or see: available domains, languages, roles, default
 * domains and a default start page.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using CalreVik.Framework.UIComponentModel;

namespace CalreVik.Front.UI.Models.Shared
{

	public class LoggedUserActionsViewModel
	{
		/// <summary>
		/// Four collections start empty so views can enumerate them at once. Languages and
		/// SelectedRoles are not set here and stay null until assigned.
		/// </summary>
		public LoggedUserActionsViewModel()
		{
			DomainsForUser = new List<DomainSelectListItem>();
			DefaultRoles = new List<long>();
			PortalDefaultDomains = new List<long>();
			DomainsDefaultByRolesDefault = new List<DomainSelectListItem>();
		}
		public IEnumerable<DomainSelectListItem> DomainsForUser { get; set; }
		public IEnumerable<SelectListItem> Languages { get; set; }
		public long? DefaultLanguageId { get; set; }
		public IEnumerable<long> SelectedRoles { get; set; }
		public long? SelectedDomainId { get; set; }
		public string ReturnUrl{ get; set; }
		public List<long> DefaultRoles { get; set; }
		public long? SelectDefaultDomainId { get; set; }
		public List<long> PortalDefaultDomains { get; set; }
		public List<DomainSelectListItem> DomainsDefaultByRolesDefault { get; set; }
		public long? DefaultStartPageId { get; set; }
		public long? DefaultStartPageParameter { get; set; }
	}
}
