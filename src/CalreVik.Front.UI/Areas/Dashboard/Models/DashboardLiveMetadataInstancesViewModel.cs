/*
 * Holds the list of created-or-updated row models shown in the dashboard's live section.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardLiveMetadataInstancesViewModel
    {
        /// <summary>
        /// The constructor creates an empty list, so a new instance never starts with a null
        /// collection and rows can be added right away.
        /// </summary>
        public DashboardLiveMetadataInstancesViewModel()
        {
            DashboardCreatedAndUpdatedMetadataInstancesViewModels = new List<DashboardCreatedAndUpdatedMetadataInstancesViewModel>();
        }

        /// <summary>
        /// The setter lets a caller replace the list; the constructor's empty list only covers the
        /// default.
        /// </summary>
        public List<DashboardCreatedAndUpdatedMetadataInstancesViewModel> DashboardCreatedAndUpdatedMetadataInstancesViewModels { get; set; }
    }
}
