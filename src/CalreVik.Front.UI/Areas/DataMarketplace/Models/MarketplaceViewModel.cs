/*
 * Builds the view model for the data marketplace page: it hands the marketplace welcome context to
 * the base welcome-message model and fixes this page's routing and layout settings.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Welcome;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.DataMarketplace.Models
{
    public class MarketplaceViewModel : WelcomeMessageViewModel
    {
        #region Constructors
        /// <summary>
        /// The user's first name and services go straight to the base class, which receives the
        /// Marketplace welcome context.
        /// </summary>
        public MarketplaceViewModel(IHttpContextAccessor httpContextAccessor, IWelcomeService welcomeService, CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider uITranslationProvider, string userFirstName)
            : base(httpContextAccessor, welcomeService, uITranslationProvider, userFirstName, Contracts.Constants.Welcome.WelcomeMessageContextEnum.Marketplace)
        {
            // Help is shown, while the top bar and advanced search button are hidden in favour of
            // a fat search bar.
            DisplayingHelp = true;
            AreaLabel = "DataMarketplace";
            ControllerLabel = "DataMarketplace";
            ActionLabel = "Index";
            ActiveMenuPath = "DataMarketplace";
            DisplayingAdvancedSearchButton = false;
            DisplayingTopBar = false;
            SearchBarDisplayMode = BLL.Enums.SearchBarDisplayModeEnum.Fat;
        }
        #endregion

        #region Public Properties
        public string ActiveMenuPath { get; set; }
        /// <summary>
        /// Both metadata flags start false until set after construction.
        /// </summary>
        public bool NoMetadataTypeForMarketplace { get; set; }
        public bool NoRightsOnMetadataTypeForMarketplace { get; set; }
        #endregion
    }
}
