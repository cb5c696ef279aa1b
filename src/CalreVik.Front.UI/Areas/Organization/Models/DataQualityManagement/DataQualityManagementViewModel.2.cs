/*
 * Page model for the data quality screen, filled by both Index actions of
 * DataQualityManagementController.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Core.Entities.Extensions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.TreeViews;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement
{
    public class DataQualityManagementViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// nameof(DataQualityManagement) resolves to the enclosing namespace segment, giving
        /// "DataQualityManagement", the controller name without its suffix.
        /// </summary>
        public DataQualityManagementViewModel()
        {
            AreaLabel = "Organization";
            ControllerLabel = nameof(DataQualityManagement);
            ActionLabel = "Index";
            
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
            ActiveActionTracking = true;
            ActionTrackingContext = "Management";
        }
        /// <summary>
        /// Set only by the GET Index when no campaign is visible.
        /// </summary>
        public bool DataQualityIsNotAvailable { get; set; }

        public IEnumerable<DateTime> DatesWithQualityValue { get; set; }
        public DateTime QualityDate { get; set; }

        public IEnumerable<DataQualityCampaignViewModel> Campaigns { get; set; }
        /// <summary>
        /// Null when no campaign exists; otherwise holds the preselected or posted campaign.
        /// </summary>
        public long? CampaignId { get; set; }
    }
}
