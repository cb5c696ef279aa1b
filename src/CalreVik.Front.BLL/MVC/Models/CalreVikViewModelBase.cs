/*
 * Base view model for page layouts, carrying flags and labels that shared layout components read
 * through the implemented interfaces. Only the constructor that takes an IHttpContextAccessor
 * reads the session; the parameterless one leaves the left menu expanded. Apart from the advanced
 * search button and the top bar, which default to shown, every other bool property starts false.
 */
using CalreVik.Front.BLL.Enums;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.MVC.Models
{
    public class CalreVikViewModelBase : ILeftMenuComponentViewModel, IComponentDisplayContextViewModel, IHelpComponentViewModel, IRightMenuComponentViewModel, IComponentActionTrackingViewModel, ILibraryDependencyViewModel
    {

        public bool DisplayingAdvancedSearchButton { get; set; } = true;

        /// <summary>
        /// Represents the topBar (Login form, and user actions)
        /// </summary>
        public bool DisplayingTopBar { get; set; } = true;

        public CalreVikViewModelBase() { }

        public CalreVikViewModelBase(IHttpContextAccessor httpContextAccessor)
        {
            LoadMenuCollapseState(httpContextAccessor);
        }

        #region IComponentDisplayContextViewModel
        public string ControllerLabel { get; set; }
        public string ActionLabel { get; set; }
        public string AreaLabel { get; set; }
        public bool DisplayingWelcomeMessage { get; set; }
        #endregion
        #region IHelpComponentViewModel
        public bool DisplayingHelp { get; set; }
        #endregion
        #region ILeftMenuComponentViewModel
        public bool DisplayingTagsBelowSearchBar { get; set; }
        public bool DisplayingUserProfileButton { get; set; }
        public bool IsMarketplaceSearchBar { get; set; }
        #endregion
        #region IComponentActionTrackingViewModel
        public bool ActiveActionTracking { get; set; }
        public string ActionTrackingContext { get; set; }
        public long? MetadataIdActionTracking { get; set; }
        public string SearchContentActionTracking { get; set; }
        #endregion
        #region IRightMenuComponentViewModel
        public bool DisplayingRightMenu { get; set; }
        public RightMenuContextMenu RightMenuContext { get; set; }
        #endregion
        #region ILibraryDependencyViewModel
        public bool UseChartJsLibrary { get; set; }
        public bool UseGoJsLibrary { get; set; }
        #endregion

        #region Left Menu Management
        /// <summary>
        /// Set from session only by the accessor constructor; views can still overwrite it
        /// afterwards.
        /// </summary>
        public bool LeftMenuIsCollapsed { get; set; }
        public bool HideCollapseButton { get; set; }
        public SearchBarDisplayModeEnum SearchBarDisplayMode { get; set; }
        #endregion

        /// <summary>
        /// Reads the user's collapse choice stored in session under
        /// SessionKeys.MenuCollapsedFromUser. The value is a string compared after lower-casing, so
        /// "True" and "true" collapse the menu and any other text leaves it expanded; with no key
        /// at all the menu is expanded.
        /// </summary>
        private void LoadMenuCollapseState(IHttpContextAccessor httpContextAccessor)
        {
            var menuIsCollapsedFromUser = httpContextAccessor.KeyExistsInSession(SessionKeys.MenuCollapsedFromUser);

            if (menuIsCollapsedFromUser)
            {
                LeftMenuIsCollapsed = httpContextAccessor.GetElementInSession<string>(SessionKeys.MenuCollapsedFromUser).ToLower() == "true";
            }
            else
            {
                LeftMenuIsCollapsed = false;
            }
        }
    }
}
