/*
 * Form model for the custom interface settings. It holds theme and logo sub-models, the
 * environment label and whether it shows, whether the version number shows, and a welcome message
 * with an optional uploaded picture.
 */
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.CustomInterface
{
    public class CustomInterfaceViewModel : CalreVikViewModelBase
    {
        public ThemeViewModel? Theme { get; set; }

        public LogoViewModel? Logo{ get; set; }
        
        [LocalizedDisplayName("UI.Administration.CustomInterface", "secondLabelDescription")]
        public string? EnvironmentLabel { get; set; }

        [LocalizedDisplayName("UI.Administration.CustomInterface", "displayEnvironmentLabelCheckboxLabel")]
        public bool DisplayEnvironmentLabel { get; set; }

        [LocalizedDisplayName("UI.Administration.CustomInterface", "displayVersionNumberCheckboxLabel")]
        public bool DisplayVersionNumber { get; set; }

        public string? WelcomeMessage { get; set; }

        /// <summary>
        /// Bound from a multipart form upload, and null when no file was sent.
        /// </summary>
        public IFormFile? WelcomePicture { get; set; }
    }
}
