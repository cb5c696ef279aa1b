/*
 * Dashboard page model built on the welcome-message model, with the welcome context fixed to the
 * dashboard. It carries the statistics and live-instance sub-models, the active menu path, a
 * rights flag and the ids of the domains the counts cover.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Welcome;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Welcome;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardViewModel : WelcomeMessageViewModel
    {
        public DashboardViewModel(IHttpContextAccessor httpContextAccessor, IWelcomeService welcomeService, IUITranslationProvider uITranslationProvider, string userFirstName) : base(httpContextAccessor, welcomeService, uITranslationProvider, userFirstName, WelcomeMessageContextEnum.Dashboard)
        {
            // Both sub-models are created here so the view can read them before any data is
            // loaded; DomainIds is not created and stays null until a caller sets it.
            DashboardStatisticsViewModel = new DashboardStatisticsViewModel();
            DashboardLiveMetadataInstancesViewModel = new DashboardLiveMetadataInstancesViewModel();

            // Assigned after the base constructor has run, so the dashboard starts with the search
            // bar showing only the hint message.
            SearchBarDisplayMode = SearchBarDisplayModeEnum.HintMessageOnly;
        }

        public DashboardStatisticsViewModel DashboardStatisticsViewModel { get; set; }
        public DashboardLiveMetadataInstancesViewModel DashboardLiveMetadataInstancesViewModel { get; set; }

        public string ActiveMenuPath { get; set; }
        /// <summary>
        /// Indicates Whether the user has rights on the current subject.
        /// </summary>
        public bool HasSubjectsRights { get; set; }

        /// <summary>
        /// Ids of domains which we collected number of metadatainstances - 0 for all domains.
        /// </summary>
        public List<long> DomainIds { get; set; }
    }
}
