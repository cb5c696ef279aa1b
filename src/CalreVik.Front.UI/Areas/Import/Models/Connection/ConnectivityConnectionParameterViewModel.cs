/*
 * Holds the form data for a connectivity connection: identity, technology, name, description,
 * sharing flag, settings, the agent choice and the domain choice. The constructor sets the
 * controller label and gives every collection an empty starting value.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.PortalMenu;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.Connection
{
	public class ConnectivityConnectionParameterViewModel : CalreVikViewModelBase
	{
		public ConnectivityConnectionParameterViewModel(IHttpContextAccessor httpContextAccessor) 
			: base(httpContextAccessor)
        {
			// The controller label is fixed to "ConnectivityConnection" for every instance.
			ControllerLabel = "ConnectivityConnection";
			Parameter = new SettingsListModel(httpContextAccessor);
			ConnectionAgents = new List<SelectListItem>();
			Domains = new List<DomainFilterItemViewModel>();
			SelectedDomainIds = new List<string>();
		}

		public long? Id { get; set; }

		public string? TechnologyId { get; set; }

		public string? Name { get; set; }

		public string? Description { get; set; }

		public bool IsShared { get; set; }

		public SettingsListModel Parameter { get; set; }

		/// <summary>
		/// The list itself cannot be replaced from outside and is filled by adding items. The
		/// chosen agent's id comes back in ConnectionAgentSelected.
		/// </summary>
		public List<SelectListItem> ConnectionAgents { get; private set; }

		public long? ConnectionAgentSelected { get; set; }

		/// <summary>
		/// The domains the user is currently operating into (Principally he logged himself into)
		/// </summary>
		public List<DomainFilterItemViewModel> Domains { get; set; }

		/// <summary>
		/// Holds the chosen domain ids as strings.
		/// </summary>
		public List<String> SelectedDomainIds { get; set; }

	}
}
