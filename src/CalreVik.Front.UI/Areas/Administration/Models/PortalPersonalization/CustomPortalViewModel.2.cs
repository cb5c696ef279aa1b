using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization
{
    /// <summary>
    /// View model for custom portal personalization page
    /// </summary>
    public class CustomPortalViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// Getting and updating metadata types.
        /// </summary>
        public List<CustomPortalMetadataTypeViewModel> MetadataTypes { get; set; }
    }
}
