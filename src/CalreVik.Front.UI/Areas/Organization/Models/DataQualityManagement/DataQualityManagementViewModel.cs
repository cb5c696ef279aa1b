/*
 * Holds the page state for the data quality management screen. It carries the dates that have
 * quality values, the selected quality date, the campaign list and the selected campaign.
 */
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;

using System;
using System.Collections.Generic;

public class DataQualityManagementViewModel : CalreVikViewModelBase 
{
    public DataQualityManagementViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
    {
        DefaultConstructor();
    }

    /// <summary>
    /// The parameterless constructor calls base() without the HTTP context accessor. Both
    /// constructors then apply the same defaults through DefaultConstructor.
    /// </summary>
    public DataQualityManagementViewModel() : base()
    {
        DefaultConstructor();
    }
            
    private void DefaultConstructor()
    {
        // Routes the page to Organization/DataQualityManagement/Index. It shows help and the user
        // profile button, and tracks actions under the "Management" context.
        AreaLabel = "Organization";
            ControllerLabel = "DataQualityManagement";
            ActionLabel = "Index";

            DisplayingHelp = true;
            DisplayingUserProfileButton = true;

            ActiveActionTracking = true;
            ActionTrackingContext = "Management";            
    }

    public bool DataQualityIsNotAvailable { get; set; }

    public IEnumerable<DateTime>? DatesWithQualityValue { get; set; }

    public DateTime QualityDate { get; set; }

    public IEnumerable<DataQualityCampaignViewModel>? Campaigns { get; set; }

    public long? CampaignId { get; set; }
}
