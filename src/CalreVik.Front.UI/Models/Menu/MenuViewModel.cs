/*
 * Model for the left navigation menu. The constructor starts it with empty menu and domain lists
 * and an empty portal menu. Load turns the top-level menu items whose module the licence service
 * reports as available into MenuEntryViewModel trees. LoadMenuCollapseState reads the user's
 * collapse choice from the session. The remaining properties are plain values for the environment
 * label, logo, version, current domain and domain choice lists, all set by whoever builds the
 * model.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.PortalMenu;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Menu
{
    public class MenuViewModel : ILeftMenuComponentViewModel
    {
        /// <summary>
        /// Starts with empty lists and an empty portal menu, so the model can be rendered before
        /// Load runs or the domain lists are set.
        /// </summary>
        public MenuViewModel()
        {
            this.PortalMenuViewModel = new PortalMenuViewModel();
            this.NavigationMenu = new List<MenuEntryViewModel>();
            this.AdvancedModuleDomainsForUser = new List<SelectListItem>();
            this.ImportDomainsForUser = new List<SelectListItem>();
        }

        public List<MenuEntryViewModel> NavigationMenu
        {
            get;
            set;
        }

        public PortalMenuViewModel PortalMenuViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Identify the environment where we are in order to display an environment 
        /// label (prod, preprod, intransition).
        /// </summary>
        public string EnvironmentLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Set independently of EnvironmentLabel, so a label can be present but not shown.
        /// </summary>
        public bool DisplayEnvironmentLabel
        {
            get;
            set;
        }

        public bool DisplayEnvironmentVersionNumber
        {
            get;
            set;
        }

        public string LogoPath
        {
            get;
            set;
        }

        /// <summary>
        /// Version of the product
        /// </summary>
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Filters only the top-level items with IsModuleAvailable. Each MenuEntryViewModel.Load
        /// applies the same check to its own children, so an unavailable parent hides its whole
        /// subtree. NavigationMenu is replaced here, not appended to.
        /// </summary>
        public void Load(IEnumerable<IMenuItem> menuList, IMVCLinkHelper linkHelper, IMetadataTypePictureService metadataTypePictureService, ILicenceManagementService licenceManagementService, IMetadataTypeService metadataTypeService)
        {
            NavigationMenu = menuList.Where(m => licenceManagementService.IsModuleAvailable(m.InternalName))
                                .Select(m =>
                                {
                                    MenuEntryViewModel menu = new MenuEntryViewModel();
                                    menu.Load(m, linkHelper, metadataTypePictureService, licenceManagementService, metadataTypeService);
                                    return menu;
                                })
                                .ToList();
        }

        public string CurrentDomain
        {
            get;
            set;
        }

        /// <summary>
        /// Correspond to the domainId on the LeftMenu used to be classified
        /// when a Metadatainstance was created from the "Overview" page
        /// </summary>
        public long? SelectedDomainId
        {
            get;
            set;
        }

        public IEnumerable<SelectListItem> AdvancedModuleDomainsForUser
        {
            get;
            set;
        }

        public IEnumerable<SelectListItem> ImportDomainsForUser
        {
            get;
            set;
        }

        public void LoadMenuCollapseState(IHttpContextAccessor httpContextAccessor)
        {
            // The session stores the flag as text. "true" in any casing, such as "True", collapses
            // the menu; any other stored value, or a missing key, leaves it expanded.
            if (httpContextAccessor.KeyExistsInSession(SessionKeys.MenuCollapsedFromUser))
            {
                this.LeftMenuIsCollapsed = httpContextAccessor.GetElementInSession<string>(SessionKeys.MenuCollapsedFromUser).ToLower() == "true";
            }
            else
            {
                this.LeftMenuIsCollapsed = false;
            }
        }

        /// <summary>
        /// Stays false until LoadMenuCollapseState runs.
        /// </summary>
        public bool LeftMenuIsCollapsed
        {
            get; set;
        }

        public bool HideCollapseButton { get; set; }
        public bool HaveDashboardQuickAccess { get; set; }
    }
}
