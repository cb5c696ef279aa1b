/*
 * Serves metadata history: Index only redirects to the portal metadata index, while History
 * returns a JSON HistoryModel for one metadata id. History first normalises the optional date
 * range. It then sets the injected history service's context to portal mode with the current
 * user's navigation rights and user. The context call must come before the query, because the
 * query itself receives only the id and the dates. Each returned entry is copied into a
 * MetadataHistoryModel, and the effective filter dates are sent back with them.
 */
using CalreVik.BLL.Core.Services.Abstractions.Historical;
using CalreVik.BLL.Services;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Common.Models.MetaHistories;
using Microsoft.AspNetCore.Mvc;
using System;
using CalreVik.BLL.Services.Historical;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Controller managing metadata history retrieval.
    /// </summary>
    [Area("Common")]
    public class HistoryController : CalreVikControllerBase
    {
        #region var

        private readonly IHistoryService _historicalService;
        #endregion

        #region Constructors

        public HistoryController(IHistoryService historicalService)
        {
            _historicalService = historicalService;
        }
        #endregion

        #region Actions

        /// <summary>
        /// Redirects to the portal metadata index.
        /// </summary>
        /// <returns>A redirection to the portal metadata index page.</returns>
        [RequireAuthentication]
        public IActionResult Index()
        {
            return RedirectToAction("Index", "PortalMetadata");
        }

        /// <summary>
        /// History of one of the user metadata.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>A JSON model holding the metadata history entries and the applied date filters.</returns>
        [HttpPost]
        public IActionResult History(long id, DateTime? dateFilterBegin = null, DateTime? dateFilterEnd = null)
        {
            // By default we want start date filter at two years and end date set to current date
            if(!dateFilterBegin.HasValue && !dateFilterEnd.HasValue)
            {
                // Applies only when both dates are missing; the range then runs from two years
                // before now up to now, and both values are already in UTC.
                dateFilterBegin = DateTime.UtcNow.AddYears(-2);
                dateFilterEnd = DateTime.UtcNow;
            }
            // Ensure DateTime are UTC
            else if (dateFilterBegin.HasValue || dateFilterEnd.HasValue)
            {
                // Only one bound may be present; the missing one stays null and is passed to the
                // service as null.
                if (dateFilterBegin.HasValue)
                {
                    // Values bound from the request are relabelled as UTC without shifting the
                    // clock time, so the later ToUniversalTime calls leave them unchanged. An
                    // Unspecified value would otherwise be treated as local and shifted, e.g.
                    // 10:00 on a UTC+2 server would become 08:00.
                    dateFilterBegin = DateTime.SpecifyKind(dateFilterBegin.Value, DateTimeKind.Utc);
                }
                if (dateFilterEnd.HasValue)
                {
                    dateFilterEnd = DateTime.SpecifyKind(dateFilterEnd.Value, DateTimeKind.Utc);
                }
            }
            
            // Get user rights
            INavigationRightsCache cache = ActiveUserRightsProvider.GetNavigationRights();

            // We need the context for the rights
            _historicalService.SetContext(MetadataConsultationModes.Portal, new UserRights(cache), NavigationContextManager.User);

            // Get history in UTC date format
            HistoryServiceResult result = _historicalService.GetMetadataHistory(id, dateFilterBegin?.ToUniversalTime(), dateFilterEnd?.ToUniversalTime());

            // Load the model
            HistoryModel viewModel = new HistoryModel();
            foreach (CalreVik.BLL.Services.Historical.MetadataHistory history in result.MetadataHistories)
            {
                MetadataHistoryModel modelHistory = new MetadataHistoryModel();
                modelHistory.Load(history);
                viewModel.MetadataHistories.Add(modelHistory);
            }

            // Returns the dates as actually used, including the two-year default, rather than the
            // raw request values.
            viewModel.DateFilterBegin = dateFilterBegin?.ToUniversalTime();
            viewModel.DateFilterEnd = dateFilterEnd?.ToUniversalTime();
            return Json(viewModel);
        }
        #endregion
    }
}
