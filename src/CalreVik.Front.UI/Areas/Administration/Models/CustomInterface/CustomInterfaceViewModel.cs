/*
 * Holds the interface customization form: theme, logo, an environment label with its display
 * switch, and a version-number switch. It also holds welcome messages for the home page and the
 * marketplace, each with text, an uploaded picture and its context.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Contracts.Constants.Welcome;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.CustomInterface
{
    public class CustomInterfaceViewModel : CalreVikViewModelBase
    {
        public CustomInterfaceViewModel(IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
        {
        }

        /// <summary>
        /// Only this parameterless constructor creates HomePageWelcomeMessage; the accessor
        /// constructor leaves it null. MarketplaceWelcomeMessage, Theme and Logo stay null in both
        /// constructors until they are assigned.
        /// </summary>
        public CustomInterfaceViewModel()
        {
            HomePageWelcomeMessage = new WelcomeMessageViewModel();
        }

        public ThemeViewModel Theme { get; set; }

        public LogoViewModel Logo { get; set; }

        [LocalizedDisplayName("UI.Administration.CustomInterface", "secondLabelDescription")]
        public string EnvironmentLabel { get; set; }

        [LocalizedDisplayName("UI.Administration.CustomInterface", "displayEnvironmentLabelCheckboxLabel")]
        public bool DisplayEnvironmentLabel { get; set; }

        [LocalizedDisplayName("UI.Administration.CustomInterface", "displayVersionNumberCheckboxLabel")]
        public bool DisplayVersionNumber { get; set; }

        public WelcomeMessageViewModel HomePageWelcomeMessage { get; set; }

        public WelcomeMessageViewModel MarketplaceWelcomeMessage { get; set; }
    }

    public class WelcomeMessageViewModel
    {
        public string WelcomeMessage { get; set; }

        /// <summary>
        /// As an IFormFile, the picture is filled by model binding from a multipart upload, and it
        /// is null when no file is sent.
        /// </summary>
        public IFormFile WelcomePicture { get; set; }

        public WelcomeMessageContextEnum WelcomeMessageContextEnum { get; set; }
    }
}
