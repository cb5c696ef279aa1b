/*
 * Serves a metadata item's change history as JSON within the Common area, and sends the bare Index
 * route to the PortalMetadata index. History first settles a date window, defaulting to the last
 * two years when no bound is given. It then sets the history service's context to administration
 * mode with the current user's rights, queries the history for the id, copies each entry into a
 * view model, and returns the model with the window it used.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.Historical;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Historical;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.BLL.Services.Historical;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Common.Models.MetaHistories;
using CalreVik.Front.UI.Areas.PortalMetadata.Controllers;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class HistoryController : CalreVikControllerBase
    {
        #region Fields

        /// <summary>
        /// Injected service; History sets its context on every call before querying it.
        /// </summary>
        readonly IHistoryService _historicalService;

        #endregion

        #region Constructor

        public HistoryController(IHistoryService historicalService)
        {
            _historicalService = historicalService;
        }

        #endregion

        [RequireAuthentication()]
        public IActionResult Index()
        {
            // Has no view of its own; authenticated users go to the PortalMetadata index instead.
            return RedirectToAction("Index", "PortalMetadata");
        }

        /// <summary>
        /// Action for the historical view
        /// </summary>
        /// <returns></returns>
        [HttpPost()]
        public IActionResult History(long id, DateTime? dateFilterBegin = null, DateTime? dateFilterEnd = null)
        {
            // With no bounds, begin is now minus two years and end is now, both already UTC. If
            // only one bound is sent, the other stays null and reaches the service as null.
            if (!dateFilterBegin.HasValue && !dateFilterEnd.HasValue)
            {
                dateFilterBegin = DateTime.UtcNow.AddYears(-2);
                dateFilterEnd = DateTime.UtcNow;
            }
            else if (dateFilterBegin.HasValue || dateFilterEnd.HasValue)
            {
                // We have the dates that where send via model binding from a json request
                // We have to set them as UTC, because we do not have the time zone portion in the string
                if (dateFilterBegin.HasValue)
                {
                    // SpecifyKind relabels the value without shifting it, so the later
                    // ToUniversalTime leaves it unchanged. An Unspecified value would be treated
                    // as local time and shifted.
                    dateFilterBegin = DateTime.SpecifyKind(dateFilterBegin.Value, DateTimeKind.Utc);
                }

                if (dateFilterEnd.HasValue)
                {
                    dateFilterEnd = DateTime.SpecifyKind(dateFilterEnd.Value, DateTimeKind.Utc);
                }
            }

            var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();

            // Context must be set before GetMetadataHistory, so the query runs in administration
            // mode with these rights and this user.
            _historicalService.SetContext(MetadataConsultationModes.Administration, new CalreVik.BLL.Services.Security.UserRights(navigationRightsCache), NavigationContextManager.User);

            var result = _historicalService.GetMetadataHistory(id, dateFilterBegin?.ToUniversalTime(), dateFilterEnd?.ToUniversalTime());

            var historyModel = new HistoryModel();

            // Entries are copied in the order the service returns them.
            foreach (var mh in result.MetadataHistories)
            {
                var metadataHistoryModel = new MetadataHistoryModel();
                metadataHistoryModel.Load(mh);
                historyModel.MetadataHistories.Add(metadataHistoryModel);
            }

            // Echoes the window actually used, so the client sees any default that was applied.
            historyModel.DateFilterBegin = dateFilterBegin?.ToUniversalTime();
            historyModel.DateFilterEnd = dateFilterEnd?.ToUniversalTime();


            return Json(historyModel);
        }
    }
}
