/*
 * Page model for portal personalization that holds the metadata types to show. The constructor
 * creates that list empty, so a view can enumerate it before anything is added.
 */
using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization;
#region Using Directives
#endregion

public class CustomPortalViewModel : CalreVikViewModelBase
{
    #region Constructors and Destructors

    public CustomPortalViewModel(IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
    {
        MetadataTypes = new List<CustomPortalMetadataTypeViewModel>();
    }
    #endregion

    #region Properties Exposed

    public List<CustomPortalMetadataTypeViewModel> MetadataTypes { get; set; }
    #endregion
}
