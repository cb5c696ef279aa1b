/*
 * Page model for the metadata type ordering list that only holds the grid rows. Those rows start
 * as an empty list for callers to fill.
 */
using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder;

#region Using Directives
#endregion

public class MetadataTypesOrderListViewModel : CalreVikViewModelBase
{
    public MetadataTypesOrderListViewModel(IHttpContextAccessor httpContextAccessor) 
        : base(httpContextAccessor)
    {
        MetadataTypes = new List<MetadataTypeGridOrderViewModel>();
    }

    public List<MetadataTypeGridOrderViewModel> MetadataTypes { get; set; }
}
